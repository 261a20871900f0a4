/*
 * Static entry point that lazily creates one shared VsServicesContainer and forwards GetService
 * calls to it.
 */
namespace PrileRex.Common.Tools.Services
{
    public class VsServicesLocator
    {
        protected static readonly object Locker = new object();

        protected VsServicesLocator()
        {
        }

        protected static VsServicesContainer Container { 
            get; 
            set; 
        }

        protected static void Initialize()
        {
            Container = new VsServicesContainer();
        }

        public static T GetService<T>()
        {
            // Double-checked locking makes only the first caller build the container, which runs
            // the full assembly scan.
            if (Container == null)
            {
                lock (Locker)
                {
                    if (Container == null)
                    {
                        Initialize();
                    }
                }
            }
            return Container == null ? default(T) : Container.GetService<T>();
        }
    }
}
