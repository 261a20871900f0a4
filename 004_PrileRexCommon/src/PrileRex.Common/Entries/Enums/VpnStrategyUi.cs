using System.Xml.Serialization;

namespace PrileRex.Common.Entries.Enums
{
    /// <summary>
    /// VPN strategy offered to the user; each value is the one of <see cref="VpnStrategy"/>.
    /// </summary>
    public enum VpnStrategyUi
    {
        PPTP = (int)VpnStrategy.Pptp,
        L2TP = (int)VpnStrategy.L2Tp,
        [XmlIgnore]
        L2Tp = L2TP
    }
}
