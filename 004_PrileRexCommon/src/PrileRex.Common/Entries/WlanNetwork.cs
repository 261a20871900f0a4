namespace PrileRex.Common.Entries
{
    /// <summary>
    /// A Wi-Fi network seen by an interface.
    /// </summary>
    public class WlanNetwork
    {
        public string Ssid { get; set; }

        public bool Security { get; set; }

        public bool Connected { get; set; }
    }
}
