/*
 * Keeps an in-memory log of connection and login events as Statistics records, and writes the
 * whole list to a UTF-8 JSON file in the application storage directory after every change.
 * RegisterService loads that file. Each recording method builds a record, appends it under a lock
 * on the list, and then calls TrySave, which trims the list to the newest MAX_STATISTICS entries
 * before writing. EndConnect pairs with BeginConnect by matching entry.ToString() against a
 * record's Name. _ioLocker serializes file access across instances, while the list lock guards the
 * records themselves.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using PrileRex.Common;
using PrileRex.Common.Entries;
using PrileRex.Common.Models.ApiServer;
using PrileRex.Common.Tools.Extensions.System;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Common.Tools.Attributes;
using PrileRex.Common.Tools.Wel;
using PrileRex.Common.Utility;
using PrileRex.Tools.Extensions.PrileRex.Common.Entries;

namespace PrileRex.Tools.Services
{
    [VsService(typeof(IStatisticsService), typeof(StatisticsService))]
    public class StatisticsService : IStatisticsService
    {
        private const String EMPTY = "";
        private const String MANUAL = "manual";
        /// <summary>
        /// TrySave enforces this cap: with 103 records, the three oldest at the front are removed
        /// before writing, which leaves 100. The value is also the list's initial capacity.
        /// </summary>
        private const int MAX_STATISTICS = 100;

        /// <summary>
        /// Static, so the first lookup through the Settings property is cached and shared by every
        /// instance.
        /// </summary>
        private static ISettingsService _svcSettings;

        #region IStatisticsService

        void IStatisticsService.RegisterService()
        {
            TryLoad();
        }

        void IStatisticsService.UnregisterService()
        {
            // Releases only the in-memory records; the file written by TrySave stays on disk. The
            // finalizer also calls this.
            _statistics = null;            
        }

        public void AddFail(Exception exception, VpnEntry entry)
        {
            // A failure is logged as an instant event, with BeginDate and EndDate both taken from
            // the current UTC time. VpnShield is 0 for a custom entry and 1 otherwise, and
            // LogMessage joins the exception message with the exception's full text.
            var statistics = new Statistics
            {
                AppVersion = VsApplication.Version.ToString(),
                Event = "VPN_CONNECT_FAILED",
                User = Settings.AccLogin,
                BeginDate = System.DateTime.UtcNow.ToIso8601(),
                EndDate = System.DateTime.UtcNow.ToIso8601(),

                Info = new StatisticsInfo
                {
                    Reason = "other",
                    Country = RegionInfo.CurrentRegion.TwoLetterISORegionName,
                    Name = entry.Name,
                    Server = entry.Address,
                    Type = entry.Strategy.ToString(),
                    VpnShield = entry.IsCustomVpn() ? 0 : 1,
                    LogMessage = exception.Message + exception,
                }
            };

            lock(_statistics)
                _statistics.Add(statistics);
            
            TrySave();            
        }

        public void BeginConnect(VpnEntry entry)
        {
            // Opens a record with only BeginDate set. Name is entry.ToString(), which is the key
            // EndConnect later uses to find this record.
            var statistics = new Statistics
                             {
                                 AppVersion = VsApplication.Version.ToString(),
                                 Event = "VPN_CONNECTION",
                                 User = Settings.AccLogin,
                                 BeginDate = System.DateTime.UtcNow.ToIso8601(),

                                 Info = new StatisticsInfo
                                        {
                                            Reason = "config",
                                            Country = RegionInfo.CurrentRegion.TwoLetterISORegionName,
                                            Name = entry.ToString(),
                                            Server = entry.Address,
                                            Type = entry.Strategy.ToString(),
                                            VpnShield = entry.IsCustomVpn() ? 0 : 1
                                        }
                             };

            lock (_statistics)
                _statistics.Add(statistics);

            TrySave();
        }

        public void EndConnect(VpnEntry entry)
        {
            Statistics last;
            // The search runs from the end, so when two records share this Name the newest one is
            // chosen. The match ignores whether a record already has an EndDate.
            lock (_statistics)
                last = _statistics.LastOrDefault(item => item.Info.Name == entry.ToString());
            // No record for this entry exists, for example because it was never logged or was
            // trimmed away. In that case a disconnect-only record is added, with EndDate set and
            // no BeginDate.
            if (last == null)
            {
                var statistics = new Statistics
                {
                    AppVersion = VsApplication.Version.ToString(),
                    Event = "VPN_DISCONNECTED",
                    User = Settings.AccLogin,
                    EndDate = System.DateTime.UtcNow.ToIso8601(),

                    Info = new StatisticsInfo
                    {
                        Reason = "config",
                        Country = RegionInfo.CurrentRegion.TwoLetterISORegionName,
                        Name = entry.ToString(),
                        Server = entry.Address,
                        Type = entry.Strategy.ToString(),
                        VpnShield = entry.IsCustomVpn() ? 0 : 1
                    }
                };

                lock (_statistics)
                    _statistics.Add(statistics);
            }
            else
            {
                // The matched record is edited in place, outside the list lock, and becomes a
                // combined connect/disconnect entry. The TrySave below persists the edit.
                last.Event = "VPN_CONNECTED/VPN_DISCONNECTED";
                last.EndDate = System.DateTime.UtcNow.ToIso8601();
            }

            TrySave();
        }

        public void LoginSucceded(string serverHost, string logMessage)
        {
            // Login events carry no connection details: country, name and type are empty,
            // VpnShield is -1, and Reason is MANUAL.
            var statistics = new Statistics
            {
                AppVersion = VsApplication.Version.ToString(),
                Event = "VPNSHIELD_LOGIN_SUCCEDED",
                User = Settings.AccLogin,
                BeginDate = System.DateTime.UtcNow.ToIso8601(),
                EndDate = System.DateTime.UtcNow.ToIso8601(),

                Info = new StatisticsInfo
                {
                    Reason = MANUAL,
                    Country = EMPTY,
                    Name = EMPTY,
                    Server = serverHost,
                    Type = EMPTY,
                    VpnShield = -1,
                    LogMessage = logMessage
                }
            };

            lock (_statistics)
                _statistics.Add(statistics);

            TrySave();
        }

        public void LoginFailed(string serverHost, string logMessage)
        {
            // Unlike LoginSucceded, User is left empty here.
            var statistics = new Statistics
            {
                AppVersion = VsApplication.Version.ToString(),
                Event = "VPNSHIELD_LOGIN_FAILED",
                User = EMPTY,
                BeginDate = System.DateTime.UtcNow.ToIso8601(),
                EndDate = System.DateTime.UtcNow.ToIso8601(),

                Info = new StatisticsInfo()
                {
                    Reason = MANUAL,
                    Country = EMPTY,
                    Name = EMPTY,
                    Server = serverHost,
                    Type = EMPTY,
                    VpnShield = -1,
                    LogMessage = logMessage
                }
            };

            lock (_statistics)
                _statistics.Add(statistics);

            TrySave();
        }

        public void Subscribe(string serverHost, string logMessage)
        {
            // Same shape as LoginFailed; only the Event name differs.
            var statistics = new Statistics
            {
                AppVersion = VsApplication.Version.ToString(),
                Event = "VPNSHIELD_SUBSCRIBE",
                User = EMPTY,
                BeginDate = System.DateTime.UtcNow.ToIso8601(),
                EndDate = System.DateTime.UtcNow.ToIso8601(),

                Info = new StatisticsInfo()
                {
                    Reason = MANUAL,
                    Country = EMPTY,
                    Name = EMPTY,
                    Server = serverHost,
                    Type = EMPTY,
                    VpnShield = -1,
                    LogMessage = logMessage
                }
            };

            lock (_statistics)
                _statistics.Add(statistics);

            TrySave();
        }

        public Statistics[] GetStatistics()
        {
            // Returns a copy taken under the lock, so callers can enumerate it while other threads
            // keep adding records.
            lock (_statistics)
                return _statistics.ToArray();
        }

        #endregion

        private StatisticsService()
        {
            // The list exists from construction, so the recording methods can lock on it even
            // before RegisterService loads the file.
            _statistics = new List<Statistics>(MAX_STATISTICS);
        }

        /// <summary>
        /// When the object is collected, the in-memory list is released through the same path as
        /// UnregisterService.
        /// </summary>
        ~StatisticsService()
        {
            ((IStatisticsService) this).UnregisterService();
        }

        private static ISettingsService Settings
        {
            // Resolved lazily on first use, so the settings service only has to be available by
            // the time a record that reads AccLogin is created.
            get { return _svcSettings ?? (_svcSettings = VsServicesLocator.GetService<ISettingsService>()); }
        }

        private string StatisticsFile
        {
            get
            {
                // A fixed file name formatted with the invariant culture, so every load and save
                // uses this one path.
                return Path.Combine(VsApplication.StorageDir,
                    string.Format(CultureInfo.InvariantCulture, "{0}.statistics", "VPN Shield"));
            }
        }

        private void TryLoad()
        {
            try
            {
                // Records already in memory are kept and the loaded ones are appended after them.
                // Any read or parse error is logged and leaves the list unchanged.
                lock (_ioLocker)
                {
                    if (File.Exists(StatisticsFile))
                    {
                        string data;
                        using (var fs = File.OpenRead(StatisticsFile))
                        using (var reader = new StreamReader(fs, Encoding.UTF8))
                            data = reader.ReadToEnd();

                        // Content that IsValid rejects is skipped without being deserialized.
                        if (data.IsValid())
                        {
                            var array = VsSerializer.FromJson<Statistics[]>(data);
                            lock (_statistics)
                                _statistics.AddRange(array);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                VsLogger.Error("Load statistics failed: {0}", e);
            }    
        }

        private void TrySave()
        {
            try
            {
                lock (_ioLocker)
                {
                    // Creates the storage directory on the first save, so File.Open below has a
                    // place to write.
                    if (Directory.Exists(VsApplication.StorageDir) == false)
                    {
                        Directory.CreateDirectory(VsApplication.StorageDir);
                    }

                    // The old file is removed before the new data is serialized. If serialization
                    // or the write then fails, no file exists until the next successful save.
                    if (File.Exists(StatisticsFile))
                    {
                        File.Delete(StatisticsFile);
                    }

                    string data;
                    lock (_statistics)
                    {
                        // Every method appends, so the oldest records sit at the front. Removing
                        // index 0 repeatedly therefore keeps the newest MAX_STATISTICS records.
                        while (_statistics.Count > MAX_STATISTICS)
                        {
                            _statistics.RemoveAt(0);
                        }

                        // The snapshot is serialized inside the list lock, so the file matches the
                        // trimmed list exactly. The write below happens outside that lock but
                        // still inside _ioLocker.
                        data = VsSerializer.ToJson(_statistics.ToArray());
                    }
                    using (var fs = File.Open(StatisticsFile, FileMode.Create))
                    {
                        var bytes = Encoding.UTF8.GetBytes(data);
                        fs.Write(bytes, 0, bytes.Length);
                    }
                }
            }
            catch (Exception e)
            {
                VsLogger.Error("Save statistics failed: {0}", e);
            }            
        }

        /// <summary>
        /// Static, so file reads and writes are serialized across every instance, not just this
        /// one.
        /// </summary>
        private static readonly Object _ioLocker = new Object();
        /// <summary>
        /// Guarded by locking on the list object itself; set to null by UnregisterService.
        /// </summary>
        private List<Statistics> _statistics;
    }
}
