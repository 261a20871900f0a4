/*
 * Contracts for a store app: checking install state and launching it; the wrapper also reports
 * installability and assembly loading.
 */
namespace PrileRex.Common.Tools.WinStore
{
    public interface IWinStoreApplication
    {
        bool IsInstalled { get; }

        void Launch();
    }

    public interface IWinStoreApplicationWrapper
    {
        bool CanInstall { get; }

        bool IsAssemblyLoaded { get; }

        bool IsInstalled { get; }

        void Launch();
    }
}
