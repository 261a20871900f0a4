/*
 * Wraps the RAS phone-book and connection calls for a single VpnEntry: reading its stored
 * properties, creating, updating and deleting it, dialling, hanging up and reading connection
 * statistics. Property changes go through LoadRawProperties and SaveRawProperties, which marshal a
 * whole RasEntry to unmanaged memory and free it in finally. Each update method reads the current
 * entry, changes only its own flag or strategy, and writes the full structure back.
 * ConnectionHandle is the shared connection state: Dial sets it after a successful dial, HangUp
 * clears it, and the statistics and status calls read through it.
 */
namespace PrileRex.Network.Extensions.PrileRex.Common.Entries
{
    using global::System;
    using global::System.ComponentModel;
    using global::System.Runtime.InteropServices;
    using global::System.Threading;
    using global::PrileRex.Common.Entries;
    using global::PrileRex.Common.Entries.Enums;
    using global::PrileRex.Common.Tools.Extensions.System;
    using global::PrileRex.Common.Tools.Wel;
    using global::PrileRex.Common.Utility;
    using global::PrileRex.Network.Api.Ras;
    using global::PrileRex.Network.Api.Ras.Enums;
    using global::PrileRex.Network.Api.Ras.Structures;
    using global::PrileRex.Network.Extensions.System;

    /// <summary>
    /// Extension methods for VpnEntry.
    /// </summary>
    public static class VpnEntryExt
    {
        /// <summary>
        /// When RasGetEntryProperties returns this result, LoadRawProperties retries with the size
        /// the call returned.
        /// </summary>
        private const int BufferTooSmall = 603;

        /// <summary>
        /// HangUp treats this RasHangUp result as success, because there is no connection left to
        /// close.
        /// </summary>
        private const int NoConnection = 668;

        #region CRUD

        /// <summary>
        /// Load properties for entry.
        /// </summary>
        public static void Load(this VpnEntry extensible)
        {
            // A new credential replaces any attached one before the stored properties are read.
            extensible.Credential = new VpnCredential();
            extensible.Credential.Load(extensible.Name, true);

            var rawEntry = new RasEntry();
            // LoadRawProperties throws on any RAS failure, so the assignments below only run with
            // an entry that was read successfully.
            LoadRawProperties(extensible.Name, ref rawEntry);

            extensible.Id = rawEntry.guidId;
            extensible.Address = rawEntry.szLocalPhoneNumber;
            extensible.Strategy = rawEntry.dwVpnStrategy;
            extensible.Device = new VpnDevice(rawEntry.szDeviceType, rawEntry.szDeviceName);
            // Each option becomes true only when its bit is set in dwfOptions2.
            extensible.OptionReconnectIfDropped = (rawEntry.dwfOptions2 & RasEntryOption2.ReconnectIfDropped) == RasEntryOption2.ReconnectIfDropped;
            extensible.OptionCacheCredentials = (rawEntry.dwfOptions2 & RasEntryOption2.CacheCredentials) == RasEntryOption2.CacheCredentials;
        }

        /// <summary>
        /// Loads the connection statistics.
        /// </summary>
        public static void LoadConnectionStatistics(this VpnEntry entry)
        {
            // Set to zero first, so a disconnected entry or a failed statistics call reports zero
            // duration.
            entry.ConnectionDuration = TimeSpan.Zero;
            if (entry.IsConnected())
            {
                var statistics = new RasConnectionStatistics();
                statistics.Init();

                IntPtr lpBuffer = IntPtr.Zero;
                try
                {
                    lpBuffer = Marshal.AllocHGlobal(statistics.dwSize);
                    // The structure is copied in with its dwSize already set, so the API can check
                    // the layout it receives.
                    Marshal.StructureToPtr(statistics, lpBuffer, true);

                    int dwResult = RasNativeMethods.RasGetConnectionStatistics(entry.ConnectionHandle, lpBuffer);
                    if (dwResult != 0)
                    {
                        const string message = "Error occurred durring load conection statistics. \r\nEntry: {0}\r\nError: {1}";
                        // The failure is logged rather than thrown, leaving ConnectionDuration at
                        // zero.
                        VsLogger.Error(message, entry, new Win32Exception(dwResult));
                        return;
                    }

                    statistics = lpBuffer.ToStructure<RasConnectionStatistics>();
                    if (statistics.dwConnectDuration > 0)
                    {
                        // Truncates to whole seconds. For example, 12345 ms becomes 12345 - 345 =
                        // 12000 ms, a 12-second duration.
                        entry.ConnectionDuration = TimeSpan.FromMilliseconds(statistics.dwConnectDuration - statistics.dwConnectDuration % 1000);
                    }
                }
                finally
                {
                    lpBuffer.Free();
                }
            }
        }

        /// <summary>
        /// Create new VpnEntry.
        /// </summary>
        public static void Create(this VpnEntry extensible)
        {
            // Name, address and both device fields are checked before any RAS call. The exception
            // message names the field that failed.
            if (extensible.Name.IsNotValid()) throw new ArgumentException("name");
            if (extensible.Address.IsNotValid()) throw new ArgumentException("address");
            if (extensible.Device == null || extensible.Device.Type.IsNotValid() || extensible.Device.Name.IsNotValid())
                throw new ArgumentException("device");

            // A nonzero validation result with a null phone book stops creation before anything is
            // written.
            var dwResult = RasNativeMethods.RasValidateEntryName(null, extensible.Name);
            if (dwResult != 0) throw RasHelper.CreateException(dwResult, VsErrorType.Create, extensible.Id, extensible.Name);

            var entry = new RasEntry();
            entry.Init();
            entry.szAreaCode = null;
            entry.dwChannels = 0;
            entry.dwCountryCode = 0;
            entry.dwCountryID = 0;
            entry.dwCustomAuthKey = 0;
            entry.szCustomDialDll = null;
            entry.szLocalPhoneNumber = extensible.Address;
            entry.dwVpnStrategy = extensible.Strategy;
            entry.szDeviceType = extensible.Device.Type;
            entry.szDeviceName = extensible.Device.Name;
            entry.dwType = RasEntryType.Vpn;
            // New entries get three redial attempts with a pause value of 60.
            entry.dwRedialCount = 3;
            entry.dwRedialPause = 60;
            entry.dwFramingProtocol = RasFramingProtocol.Ppp;
            entry.dwEncryptionType = RasEncryptionType.Require;

            // Every created entry asks for a specific IP address, specific name servers and an
            // encrypted password, and turns on both IPv4 and IPv6.
            entry.dwfOptions1 |= RasEntryOption1.SpecificIPAddress;
            entry.dwfOptions1 |= RasEntryOption1.SpecificNameServers;
            entry.dwfOptions1 |= RasEntryOption1.RequireEncryptedPassword;

            entry.dwfNetProtocols |= RasNetworkProtocol.IpV4;
            entry.dwfNetProtocols |= RasNetworkProtocol.IpV6;

            // IKEv2 strategies also require data encryption and EAP.
            if (entry.dwVpnStrategy == RasVpnStrategy.IkeV2First || entry.dwVpnStrategy == RasVpnStrategy.IkeV2Only)
            {
                entry.dwfOptions1 |= RasEntryOption1.RequireDataEncryption;
                entry.dwfOptions1 |= RasEntryOption1.RequireEap;
                entry.dwfOptions1 &= RasEntryOption1.NotRequireEncryptedPassword;
            }

            entry.dwfOptions1 |= RasEntryOption1.RemoteDefaultGateway;
            entry.dwfOptions2 |= RasEntryOption2.IPv6RemoteDefaultGateway;
            entry.dwfOptions2 |= RasEntryOption2.DoNotNegotiateMultilink;
            entry.dwfOptions2 |= RasEntryOption2.UseTypicalSettings;
            entry.dwfOptions2 |= RasEntryOption2.CacheCredentials;

            // L2TP strategies get the pre-shared key option. UpdateStrategy keeps this bit in step
            // with later strategy changes.
            if (entry.dwVpnStrategy == RasVpnStrategy.L2tpFirst || entry.dwVpnStrategy == RasVpnStrategy.L2tpOnly)
            {
                entry.dwfOptions2 |= RasEntryOption2.UsePreSharedKey;
            }

            // The entry is written before the credential, and a failed write throws, so the
            // credential is never saved for an entry that was not created.
            SaveRawProperties(extensible.Name, entry);

            var credential = extensible.Credential;
            // A credential without a valid user name is not saved.
            if (credential != null && credential.UserName.IsValid())
            {
                credential.Save(extensible.Name);
            }
        }

        /// <summary>
        /// Delete entry.
        /// </summary>
        public static void Delete(this VpnEntry extensible)
        {
            var credential = extensible.Credential;
            // When no credential is attached, one is loaded by name so that a stored credential is
            // still removed along with the entry.
            if (credential == null)
            {
                credential = new VpnCredential();
                credential.Load(extensible.Name, false);
            }
            if (credential.UserName.IsValid())
            {
                // The credential is removed first, so it is already gone if RasDeleteEntry then
                // fails.
                credential.Delete(extensible.Name);
            }

            // Unlike the other calls here, deletion passes the entry's PhoneBook instead of a null
            // phone book.
            var dwResult = RasNativeMethods.RasDeleteEntry(extensible.PhoneBook, extensible.Name);
            if (dwResult != 0) throw RasHelper.CreateException(dwResult, VsErrorType.Delete, extensible.Id, extensible.Name);
        }

        #endregion

        #region Update methods

        /// <summary>
        /// Change VPN Strategy.
        /// </summary>
        /// <param name="extensible">Current VPN entry of the system.</param>
        /// <param name="newStrategy">New VPN strategy.</param>
        public static void UpdateStrategy(this VpnEntry extensible, VpnStrategy newStrategy)
        {
            var rasEntry = new RasEntry();
            LoadRawProperties(extensible.Name, ref rasEntry);

            // LoadRawProperties throws on RAS errors, so this branch handles an entry that was
            // read back with an empty GUID. That case is logged and nothing is written.
            if (rasEntry.guidId == Guid.Empty)
            {
                VsLogger.Error("UpdateStrategy: Entry \"{0}\" not found.", extensible);
                return;
            }

            // If the strategy is unchanged, the method returns without writing anything.
            if (rasEntry.dwVpnStrategy == newStrategy)
            {
                VsLogger.Information("Strategy {0} for \"{1}\" already installed.", newStrategy, extensible);
                return;
            }

            rasEntry.dwVpnStrategy = newStrategy;
            // The pre-shared key bit is set for the two L2TP strategies and cleared for all
            // others. For example, switching from L2tpOnly to IkeV2Only clears it.
            if (rasEntry.dwVpnStrategy == RasVpnStrategy.L2tpFirst || rasEntry.dwVpnStrategy == RasVpnStrategy.L2tpOnly)
            {
                rasEntry.dwfOptions2 |= RasEntryOption2.UsePreSharedKey;
            }
            else
            {
                rasEntry.dwfOptions2 &= ~RasEntryOption2.UsePreSharedKey;
            }

            SaveRawProperties(extensible.Name, rasEntry);
        }

        /// <summary>
        /// Update ReconnectIfDropped option for VpnEntry.
        /// </summary>
        /// <param name="extensible">Current VPN entry of the system.</param>
        /// <param name="reconnectIfDropped">Option value.</param>
        public static void UpdateReconnectIfDropped(this VpnEntry extensible, bool reconnectIfDropped)
        {
            var rasEntry = new RasEntry();
            LoadRawProperties(extensible.Name, ref rasEntry);

            if (rasEntry.guidId == Guid.Empty)
            {
                VsLogger.Error("UpdateReconnectIfDropped: Entry \"{0}\" not found.", extensible);
                return;
            }

            // ReconnectIfDropped Enabled
            if (reconnectIfDropped)
            {
                // If the bit is already set, nothing is written.
                if ((rasEntry.dwfOptions2 & RasEntryOption2.ReconnectIfDropped) > 0)
                {
                    VsLogger.Information("Option \"ReconnectIfDropped\" for \"{0}\" already installed.", extensible);
                    return;
                }
                rasEntry.dwfOptions2 |= RasEntryOption2.ReconnectIfDropped;
            }

            // ReconnectIfDropped Disabled
            else
            {
                if ((rasEntry.dwfOptions2 & RasEntryOption2.ReconnectIfDropped) == 0)
                {
                    VsLogger.Information("Option \"ReconnectIfDropped\" for \"{0}\" already removed.", extensible);
                    return;
                }
                // XOR clears the bit here only because the check above proved it is set.
                rasEntry.dwfOptions2 ^= RasEntryOption2.ReconnectIfDropped;
            }

            SaveRawProperties(extensible.Name, rasEntry);
        }

        /// <summary>
        /// Update CacheCredentials option for VpnEntry.
        /// </summary>
        /// <param name="extensible">Current VPN entry of the system.</param>
        public static void UpdateCacheCredentials(this VpnEntry extensible)
        {
            var rasEntry = new RasEntry();
            LoadRawProperties(extensible.Name, ref rasEntry);

            if (rasEntry.guidId == Guid.Empty)
            {
                VsLogger.Error("Entry \"{0}\" not found.", extensible);
                return;
            }

            // This method only turns caching on. When the bit is already set, it returns without
            // saving the credential.
            if ((rasEntry.dwfOptions2 & RasEntryOption2.CacheCredentials) > 0)
            {
                VsLogger.Information("Option \"CacheCredentials\" for \"{0}\" already installed.", extensible);
                return;
            }

            rasEntry.dwfOptions2 |= RasEntryOption2.CacheCredentials;

            SaveRawProperties(extensible.Name, rasEntry);

            // After the flag is saved, the attached credential is stored if it has a valid user
            // name.
            var credential = extensible.Credential;
            if (credential != null && credential.UserName.IsValid())
            {
                credential.Save(extensible.Name);
            }
        }

        #endregion

        #region Connection methods

        /// <summary>
        /// Dial existing VpnEntry.
        /// </summary>
        /// <param name="extensible">VpnEntry.</param>
        public static void Dial(this VpnEntry extensible)
        {
            if (extensible.IsNotValid()) throw new ArgumentNullException("VpnEntry");

            var dialExt = new RasDialExtensions();
            dialExt.Load(extensible.Name);
            dialExt.Init();

            var dialParams = new RasDialParameters
            {
                dwCallbackId = IntPtr.Zero,
                szCallbackNumber = null,
                dwIfIndex = 0,
                szEntryName = extensible.Name,
                szPhoneNumber = null,
            };

            // Without a credential, the user name, password and domain fields stay unset.
            var credential = extensible.Credential;
            if (credential != null)
            {
                dialParams.szUserName = credential.UserName;
                dialParams.szPassword = credential.Password;
                dialParams.szDomain = credential.Domain;
            }

            dialParams.Init();

            VsSafeHandle rasConn = null;
            IntPtr lpDialExt = IntPtr.Zero;
            IntPtr lpDialParams = IntPtr.Zero;
            try
            {
                lpDialExt = Marshal.AllocHGlobal(dialExt.dwSize);
                Marshal.StructureToPtr(dialExt, lpDialExt, true);
                lpDialParams = Marshal.AllocHGlobal(dialParams.dwSize);
                Marshal.StructureToPtr(dialParams, lpDialParams, true);

                // No notifier is passed, so RasDial runs synchronously and rasConn holds whatever
                // handle the attempt produced.
                var dwResult = RasNativeMethods.RasDial(lpDialExt, null, lpDialParams, 0, null, out rasConn);
                if (dwResult != 0)
                {
                    throw RasHelper.CreateException(dwResult, VsErrorType.Connect, extensible.Id, extensible.Name);
                }
            }
            catch (Exception)
            {
                // A failed dial can still leave a valid handle. It is attached and hung up to
                // release the partial connection before the exception is rethrown.
                if (rasConn != null && !rasConn.IsInvalid)
                {
                    extensible.ConnectionHandle = rasConn;
                    extensible.HangUp();
                }

                throw;
            }
            finally
            {
                lpDialExt.Free();
                lpDialParams.Free();
            }

            // Reached only when RasDial returned zero.
            extensible.ConnectionHandle = rasConn;
        }

        /// <summary>
        /// Clear connection.
        /// </summary>
        public static void HangUp(this VpnEntry extensible)
        {
            if (extensible.IsNotValid()) throw new ArgumentNullException("VpnEntry");
            // When the entry is not connected, there is nothing to hang up and ConnectionHandle is
            // left unchanged.
            if (!extensible.IsConnected()) return;

            try
            {
                var dwResult = RasNativeMethods.RasHangUp(extensible.ConnectionHandle);
                // A NoConnection result counts as success because the connection is already down.
                if (dwResult != 0 && dwResult != NoConnection)
                {
                    throw RasHelper.CreateException(dwResult, VsErrorType.Hangup, extensible.Id, extensible.Name);
                }

                var attempt = 0;
                var maxAttempts = 10;
                // Polls the status while it still reports active, sleeping 50, 100, up to 500 ms.
                // All ten attempts together wait at most 2750 ms, and HangUp returns even if the
                // connection still reports active.
                while (attempt < maxAttempts && extensible.IsConnectionActive())
                {
                    Thread.Sleep(++attempt * 50);
                }
            }
            finally
            {
                // Cleared in finally, so the entry drops the handle even when RasHangUp throws.
                extensible.ConnectionHandle = null;
            }
        }

        #endregion

        #region Support methods

        /// <summary>
        /// The ref result is reset first, then replaced by the structure read from the buffer once
        /// the call succeeds. Any other error throws. On the too-small result, continue restarts
        /// the loop with the size RasGetEntryProperties wrote into dwSize, after finally has freed
        /// the previous buffer.
        /// </summary>
        private static void LoadRawProperties(string entryName, ref RasEntry rasEntry)
        {
            rasEntry = new RasEntry();
            var dwSize = new IntPtr(RasEntry.GetSize());
            while (true)
            {
                var emptyEntry = new RasEntry();
                emptyEntry.Init();

                var lpBuffer = IntPtr.Zero;
                try
                {
                    lpBuffer = Marshal.AllocHGlobal(dwSize);
                    Marshal.StructureToPtr(emptyEntry, lpBuffer, true);

                    var dwResult = RasNativeMethods.RasGetEntryProperties(null, entryName, lpBuffer, ref dwSize, IntPtr.Zero, IntPtr.Zero);
                    switch (dwResult)
                    {
                        case 0:
                            rasEntry = lpBuffer.ToStructure<RasEntry>();
                            return;

                        case BufferTooSmall:
                            continue;

                        default:
                            throw RasHelper.CreateException(dwResult, VsErrorType.GetProperties, Guid.Empty, entryName);
                    }
                }
                finally
                {
                    lpBuffer.Free();
                }
            }
        }

        private static void SaveRawProperties(string entryName, RasEntry entry)
        {
            // Device type and name are copied from the entry itself and passed to
            // RasSetEntryProperties as a separate RasDevice block.
            var device = new RasDevice
                {
                    szDeviceType = entry.szDeviceType,
                    szDeviceName = entry.szDeviceName,
                };
            device.Init();

            IntPtr lpDevice = IntPtr.Zero;
            IntPtr lpEntry = IntPtr.Zero;
            try
            {
                lpDevice = Marshal.AllocHGlobal(device.dwSize);
                Marshal.StructureToPtr(device, lpDevice, true);

                lpEntry = Marshal.AllocHGlobal(entry.dwSize);
                Marshal.StructureToPtr(entry, lpEntry, true);

                // Both buffers are freed in finally whether this call succeeds or throws.
                int dwResult = RasNativeMethods.RasSetEntryProperties(null, entryName, lpEntry, entry.dwSize, lpDevice, device.dwSize);
                if (dwResult != 0)
                {
                    throw RasHelper.CreateException(dwResult, VsErrorType.SetProperties, Guid.Empty, entryName);
                }
            }
            finally
            {
                lpDevice.Free();
                lpEntry.Free();
            }
        }

        /// <summary>
        /// Only a zero result from RasGetConnectStatus returns true. Any error, including one
        /// caused by a handle that is already closed, counts as inactive.
        /// </summary>
        private static bool IsConnectionActive(this VpnEntry extensible)
        {
            IntPtr lpBuffer = IntPtr.Zero;
            try
            {
                var status = new RasConnectionStatus();
                status.Init();
                lpBuffer = Marshal.AllocHGlobal(status.dwSize);
                Marshal.StructureToPtr(status, lpBuffer, true);

                int dwResult = RasNativeMethods.RasGetConnectStatus(extensible.ConnectionHandle, lpBuffer);
                if (dwResult == 0)
                {
                    return true;
                }
            }
            finally
            {
                lpBuffer.Free();
            }

            return false;
        }

        #endregion
    }
}
