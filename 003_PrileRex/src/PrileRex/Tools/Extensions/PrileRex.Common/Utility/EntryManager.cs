/*
 * Prepares a VPN entry for a chosen server and passes it to the data manager. TryCreate saves the
 * server as last used and copies it. It asks the API for the region's IPv4 list and a per-region
 * replacement address, and optionally swaps in an address taken from pinging. It then creates the
 * entry and stores the ping timings. TryConnect and TryDisconnect work on an entry id. Each
 * service is resolved on first use and cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using PrileRex.Common.Entries;
using PrileRex.Common.Entries.Enums;
using PrileRex.Common.Models.ApiServer.Results;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Common.Utility;
using PrileRex.Common.Tools.Services;

namespace PrileRex.Tools.Extensions.PrileRex.Common.Utility
{    
    public class EntryManager
    {
        private IPrileRexApiService _prileRexApi;
        private ISettingsService _settingsSvc;
        private IDataManagerService _dataManagerSvc;
        /// <summary>
        /// Static, so once resolved it is shared by every EntryManager instance.
        /// </summary>
        private static IAppStateService _appStateSvc;
        private IPrileRexStatService _statManager;

        public bool TryCreate(VpnServer server, out VpnEntry entry)
        {
            Settings.LastUsedVpnServer = server;
            Settings.Save();
            // A copy is edited so that the caller's server object keeps its own Address.
            var newServer =
                new VpnServer
                {
                    Address = server.Address,
                    RawStrategies = server.RawStrategies,
                    RegionName = server.RegionName
                };
            List<PingReply> pingReply = new List<PingReply>();
            List<string> ipList = new List<string>();
            string newAddress = newServer.Address;
            // Any failure here lands in the catch, which falls back to the caller's address. This
            // includes VsException from the offline check or a null API result being dereferenced.
            // If the first call failed, ipList stays empty.
            try
            {
                ipList = PrileRexApi.GetAllVpnServers().Servers.Values.Where(x => x.country_code == server.RegionName).Select(x => x.ipv4).ToList();

                // A region missing from the map yields a default pair whose Value is null, so the
                // address is kept.
                string newSrvr = PrileRexApi.GetVpnServersSettings().VpnServersList.Where(srvr => srvr.Key == server.RegionName).FirstOrDefault().Value;

                if (newSrvr != null && newSrvr.Length > 0)

                    newAddress = newSrvr;
            }
            catch (Exception)
            {
                newAddress = server.Address;
                //Ignore Error
            }

            newServer.Address = newAddress;  //Set Recent Address
           
            // For any strategy but Native, the address becomes the first ping reply's. The
            // region's IP list is pinged if one was found, otherwise the single address. No
            // replies leaves the address as it was.
            if (Settings.DefaultVpnStrategyNative != VpnStrategy.Native)
            {

                if (ipList.Count > 0)
                {
                    pingReply = global::PrileRex.Common.Utility.DNSLookup.GetFastestIP(ipList);
                }
                else
                {
                    pingReply = global::PrileRex.Common.Utility.DNSLookup.GetFastestIP(newServer.Address);
                }

                if (pingReply.Count > 0)
                {
                    newServer.Address = pingReply.First().Address.ToString();
                }
            }

            var result = DataManager.TryCreateEntry(newServer, out entry);
            // With the Native strategy nothing was pinged, so an empty dictionary is stored.
            DataManager.SetPingResult = PingReplyToListPingResult(pingReply);
            return result;
        }

        public bool TryConnect(Guid id)
        {
            return DataManager.TryConnectEntry(id, false, 0, 1000);
        }

        public bool TryDisconnect(Guid id)
        {
            return DataManager.TryDeleteEntry(id);
        }

        /// <summary>
        /// Maps each reply address to its round-trip time in milliseconds. Two replies from one
        /// address make Add throw ArgumentException.
        /// </summary>
        Dictionary<string, long> PingReplyToListPingResult(List<PingReply> pingreplyList)
        {
            Dictionary<string, long> newList = new Dictionary<string, long>();
            foreach (PingReply reply in pingreplyList)
            {
                newList.Add(reply.Address.ToString(), reply.RoundtripTime);
            }

            return newList;

        }


        protected IPrileRexApiService PrileRexApi
        {
            get { return _prileRexApi ?? (_prileRexApi = VsServicesLocator.GetService<IPrileRexApiService>()); }
        }

        private ISettingsService Settings
        {
            get { return _settingsSvc ?? (_settingsSvc = VsServicesLocator.GetService<ISettingsService>()); }
        }

        private IDataManagerService DataManager
        {
            get { return _dataManagerSvc ?? (_dataManagerSvc = VsServicesLocator.GetService<IDataManagerService>()); }
        }

        private IAppStateService State
        {
            get { return _appStateSvc ?? (_appStateSvc = VsServicesLocator.GetService<IAppStateService>()); }
        }

        private IPrileRexStatService PrileRexStatistic
        {
            get { return _statManager ?? (_statManager = VsServicesLocator.GetService<IPrileRexStatService>()); }
        }
    }
}
