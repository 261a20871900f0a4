/*
 * Enumerates error kinds; the later names are aliases that share earlier values, so Connect,
 * NetConnect and ErrOnConnectProvider all equal VpnConnect (5). Because values repeat, turning a
 * value back into text may give any of its names.
 */
namespace PrileRex.Common.Utility
{
    /// <summary>
    /// Type of an internal error; several names stand for one error.
    /// </summary>
    public enum VsErrorType
    {
        Unknown,
        NetworkNotAvailable,
        TaskSchedulerLaunch,
        VpnCreate,
        VpnDelete,
        VpnConnect,
        VpnDisconnect,
        GetProperties,
        SetProperties,
        CreateTask = TaskSchedulerLaunch,
        Create = VpnCreate,
        Delete = VpnDelete,
        Delate = VpnDelete,
        Connect = VpnConnect,
        NetConnect = VpnConnect,
        ErrOnConnectProvider = VpnConnect,
        Hangup = VpnDisconnect,
        NetDisconnect = VpnDisconnect,
        ErrOnDisconnectProvider = VpnDisconnect
    }
}
