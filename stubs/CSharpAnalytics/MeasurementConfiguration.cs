// Stand-in for the CSharpAnalytics library (MeasurementConfiguration): the account and application of the hits.
namespace CSharpAnalytics
{
    /// <summary>
    /// The analytics account and the application that the hits are about.
    /// </summary>
    public class MeasurementConfiguration
    {
        public MeasurementConfiguration(string accountId, string applicationName, string applicationVersion)
        {
            AccountId = accountId;
            ApplicationName = applicationName;
            ApplicationVersion = applicationVersion;
        }

        public string AccountId { get; private set; }

        public string ApplicationName { get; private set; }

        public string ApplicationVersion { get; private set; }
    }
}
