/*
 * Serves as the data service for network state, VPN entries and the stored subscription. The Wi-Fi
 * interface list and the VPN entry list are loaded lazily with double-checked locking and cleared
 * by the Reset methods, so the next read reloads them. Network availability is cached for five
 * seconds once any VPN entry has connected. Subscription data is decrypted from the settings on
 * every call, and the optimal server is then picked from it by the machine's current region.
 */
using PrileRex.Common.Entries;
using PrileRex.Common.Models;
using PrileRex.Common.Models.ApiServer.Results;
using PrileRex.Common.Tools.Attributes;
using PrileRex.Common.Tools.Extensions.System;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Common.Tools.Wel;
using PrileRex.Common.Utility;
using PrileRex.Network.Extensions.PrileRex.Common.Entries;
using PrileRex.Tools.Extensions.PrileRex.Common.Entries;
using System;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;

namespace PrileRex.Tools.Services
{
  [VsService(typeof(IDataService), typeof(DataService))]
  public class DataService : IDataService
  {

    private readonly object _lockerInterfaces;

    private readonly object _lockerEntries;

    private readonly object _lockerNetworkAvailable;

    private Tuple<DateTime, bool> _isNetworkAvailable;

    private DataService()
    {
      // All three lock fields point to one shared object, so loading interfaces, loading entries
      // and checking the network all block one another.
      _lockerNetworkAvailable = _lockerEntries = _lockerInterfaces = new object();
    }

    #region IDataService

    private IDataService Data
    {
      // The service is resolved from the locator on first use and kept in `_dataSvc`.
      get { return _dataSvc ?? (_dataSvc = VsServicesLocator.GetService<IDataService>()); }
    }

    private static ISettingsService Settings
    {
      get { return VsServicesLocator.GetService<ISettingsService>(); }
    }

    public WlanNetwork Network
    {
      get
      {
        // Reading the field into a local means a concurrent `ResetInterfaces` cannot null it
        // between the check and its use below.
        var interfaces = _interfaces;
        if (interfaces == null)
        {
          lock (_lockerInterfaces)
          {
            if (_interfaces == null)
            {
              _interfaces = new WlanInterfaces();
              _interfaces.Load();
            }
            interfaces = _interfaces;
          }
        }
        var interfaceInfo = interfaces.FindOptimalInterface();
        // Returns null when no valid interface is found, so callers must handle a missing network.
        return interfaceInfo.IsValid() ? interfaceInfo.FindOptimalNetwork() : null;
      }
    }

    public bool IsNetworkAvailable
    {
      get
      {
        var result = false;
        // The cached native check below runs only after an entry has connected. Otherwise the
        // framework's plain availability check answers each call uncached.
        if (Data.Entries.HasConnected())
        {
          lock (_lockerNetworkAvailable)
          {
            try
            {
              // The cached result is reused for up to five seconds. After that it is cleared and
              // the check runs again.
              if (_isNetworkAvailable == null || (DateTime.UtcNow - _isNetworkAvailable.Item1).TotalSeconds > 5)
              {
                _isNetworkAvailable = null;
                int connectionFlags;
                // If the call fails or none of the three tested bits is set, the cache stays null
                // and the result is false. The next call then checks again instead of waiting five
                // seconds.
                if (NativeMethods.InternetGetConnectedState(out connectionFlags, 0)
                    && ((connectionFlags & 2) == 2
                        || (connectionFlags & 1) == 1
                        || (connectionFlags & 64) == 64))
                {
                  // Counts operational Wi-Fi or Ethernet adapters whose names do not contain the
                  // excluded virtual or loopback adapter names.
                  var hasAvailable = NetworkInterface.GetAllNetworkInterfaces()
                      .Where(item => item.OperationalStatus == OperationalStatus.Up)
                      .Where(
                          item =>
                              item.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ||
                              item.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                      .Where(
                          item => item.Name.IndexOf("VMware Network Adapter", StringComparison.InvariantCultureIgnoreCase) == -1)
                      .Where(
                          item =>
                              item.Name.IndexOf("Microsoft Loopback Adapter", StringComparison.InvariantCultureIgnoreCase) == -1)
                      .Where(
                          item => item.Name.IndexOf("Virtual", StringComparison.InvariantCultureIgnoreCase) == -1)
                      .Count() > 0;
                  _isNetworkAvailable = new Tuple<DateTime, bool>(DateTime.UtcNow, hasAvailable);
                }
              }
            }
            catch (Exception ex)
            {
              // If an exception is thrown, the cache stays null and false is returned.
              VsLogger.Warning("DataService.IsNetworkAvailable: {0}", ex);
            }
          }
          if (_isNetworkAvailable != null)
          {
            result = _isNetworkAvailable.Item2;
          }
        }
        else
        {
          result = NetworkInterface.GetIsNetworkAvailable();
        }
        return result;
      }
    }

    public bool IsNetworkSecure
    {
      get
      {
        // `Network` is evaluated twice here, and each read searches the interfaces again. When no
        // valid Wi-Fi network is found, the result falls back to whether any network is available.
        if (Network.IsValid())
        {
          return Network.Security;
        }
        if (IsNetworkAvailable)
        {
          return true;
        }
        return false;
      }
    }

    public VpnEntries Entries
    {
      get
      {
        var entries = _entries;
        if (entries == null)
        {
          lock (_lockerEntries)
          {
            if (_entries == null)
            {
              _entries = new VpnEntries();
              _entries.Load();
            }
            entries = _entries;
          }
        }
        return entries;
      }
    }

    public VpnEntry SelectedEntry
    {
      get { return Settings.UseCustomVpn ? CustomEntry : DefinedEntry; }
    }

    public VpnEntries DefinedEntries
    {
      get
      {
        // Each call builds a new filtered collection. Changes to it do not reach the cached
        // `Entries`.
        var definedEntries = Entries.Where(item => item.IsDefinedVpn()).ToArray();
        return new VpnEntries(definedEntries);
      }
    }

    public VpnEntry DefinedEntry
    {
      get
      {
        // Looks up the entry whose id is stored as the default VPN in settings.
        return Entries.Get(Settings.DefaultVpnId);
      }
    }

    public VpnEntries CustomEntries
    {
      get
      {
        var customEntries = Entries.Where(item => item.IsCustomVpn()).ToArray();
        return new VpnEntries(customEntries);
      }
    }

    public VpnEntry CustomEntry
    {
      get
      {
        return Entries.Get(Settings.CustomVpnId);
      }
    }

    public bool HasSubscribe
    {
      // Only checks that a stored profile is present. It does not check that the profile can be
      // decrypted.
      get { return Settings.DefaultProfile.IsValid(); }
    }

    public Subscription GetSubscribe()
    {
      // Decrypts and deserializes the stored profile on every call. The helpers below each call
      // this again.
      return VsSerializer.FromJsonDecrypt<Subscription>(Settings.DefaultProfile);
    }

    public Profile GetSubscribeProfile()
    {
      return GetSubscribe().GetProfile();
    }

    public VpnServer[] GetSubscribeServers()
    {
      return GetSubscribe().GetProfile().Servers;
    }

    public Product GetSubscribeProduct()
    {
      return GetSubscribe().GetProduct();
    }

    public MessageData GetSubscribeMessage()
    {
      return GetSubscribe().Message;
    }

    public VpnServer OptimalServer
    {
      get
      {
        if (HasSubscribe)
        {
          var profile = GetSubscribeProfile();
          if (profile == null)
          {
            return null;
          }
          // Prefers a server whose region name matches the current region's two-letter code,
          // ignoring case.
          var optimalServer = profile.Servers.FirstOrDefault(
              item => string.Equals(item.RegionName, RegionInfo.CurrentRegion.TwoLetterISORegionName,
                  StringComparison.InvariantCultureIgnoreCase));
          if (optimalServer != null)
          {
            return optimalServer;
          }
          // Each region list is checked before any later fallback. "nz" appears in both lists, so
          // it always resolves to "us".
          var fastestRegionList = "us,ca,mx,ve,nz,au,ar,cl,bo,pe,br,co";
          if (fastestRegionList.Split(',').Contains(RegionInfo.CurrentRegion.TwoLetterISORegionName, StringComparer.InvariantCultureIgnoreCase))
          {
            // If no "us" server exists, the result is null. It does not fall through to "de".
            return
                profile.Servers.FirstOrDefault(
                    item => string.Equals(item.RegionName, "us", StringComparison.InvariantCultureIgnoreCase));
          }
          // For example, region "JP" has no "jp" server, is not in the first list but is in this
          // one, so the "hk" server is returned.
          var slowestRegionList = "hk,nz,pg,id,my,ph,vn,th,mm,in,kp,kr,jp,cn,tw,mn,pk,tj,kg";
          if (slowestRegionList.Split(',').Contains(RegionInfo.CurrentRegion.TwoLetterISORegionName, StringComparer.InvariantCultureIgnoreCase))
          {
            return
                profile.Servers.FirstOrDefault(
                    item => string.Equals(item.RegionName, "hk", StringComparison.InvariantCultureIgnoreCase));
          }
          // Regions in neither list get the "de" server, or null if there is none.
          return (profile.Servers.FirstOrDefault(item => string.Equals(item.RegionName, "de", StringComparison.InvariantCultureIgnoreCase)));
        }
        return null;
      }
    }

    public VpnEntryInfo GetCachedEntry(Guid entryId)
    {
      return Entries.GetCachedEntry(entryId);
    }

    public void ResetInterfaces()
    {
      lock (_lockerInterfaces)
      {
        // Clearing the field under the lock makes the next read of `Network` load a new interface
        // list.
        _interfaces = null;
      }
    }

    public void ResetEntries()
    {
      lock (_lockerEntries)
      {
        // The next read of `Entries` creates and loads a new list.
        _entries = null;
      }
    }

    #endregion

    #region field

    /// <summary>
    /// Filled lazily by `Network` and cleared by `ResetInterfaces`.
    /// </summary>
    private WlanInterfaces _interfaces;

    /// <summary>
    /// Filled lazily by `Entries` and cleared by `ResetEntries`.
    /// </summary>
    private VpnEntries _entries;

    private IDataService _dataSvc;

    #endregion

  }
}
