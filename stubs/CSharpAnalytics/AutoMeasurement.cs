// Stand-in for the CSharpAnalytics library (AutoMeasurement), used because the analytics service cannot be reached
// here: it sends nothing and appends each hit as one line to hits.log in the folder given to WinFormAutoMeasurement.
namespace CSharpAnalytics
{
    /// <summary>
    /// Entry point of the analytics: the measurement in use, its start and the client that tracks hits.
    /// </summary>
    public static class AutoMeasurement
    {
        private static readonly MeasurementAnalyticsClient client = new MeasurementAnalyticsClient();

        /// <summary>
        /// The platform measurement (where hits are kept); set before <see cref="Start"/>.
        /// </summary>
        public static WinFormAutoMeasurement Instance { get; set; }

        /// <summary>
        /// The client that tracks hits.
        /// </summary>
        public static MeasurementAnalyticsClient Client
        {
            get { return client; }
        }

        /// <summary>
        /// Starts the session of the configured application: hits are written from now on.
        /// </summary>
        public static void Start(MeasurementConfiguration configuration)
        {
            client.Start(Instance, configuration);
        }
    }
}
