using PrileRex.Common.Entries.Enums;

namespace PrileRex.Network.Api.Ras.Enums
{
    /// <summary>
    /// RASENTRY.dwVpnStrategy values (VS_*) beyond those of <see cref="VpnStrategy"/>.
    /// </summary>
    public static class RasVpnStrategy
    {
        public const VpnStrategy L2tpOnly = (VpnStrategy)3;
        public const VpnStrategy L2tpFirst = (VpnStrategy)4;
        public const VpnStrategy IkeV2Only = (VpnStrategy)7;
        public const VpnStrategy IkeV2First = (VpnStrategy)8;
    }
}
