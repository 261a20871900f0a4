using PrileRex.Common.Entries.Enums;

namespace PrileRex.Common.Entries
{
    /// <summary>
    /// A state change of a Wi-Fi interface.
    /// </summary>
    public class WlanNotification
    {
        public WlanState InterfaceState { get; set; }
    }
}
