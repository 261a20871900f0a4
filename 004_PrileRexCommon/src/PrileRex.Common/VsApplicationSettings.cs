using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using PrileRex.Common.Entries.Enums;
using PrileRex.Common.Tools.Extensions.Custom;
using PrileRex.Common.Tools.Extensions.System;
using PrileRex.Common.Tools.Wel;
using PrileRex.Common.Utility;

namespace PrileRex.Common
{
    /// <summary>
    /// Represent serializable set of user's settings.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1506:AvoidExcessiveClassCoupling")]
    [Serializable]
    [XmlRoot]
    public class VsApplicationSettings
    {
        #region Constructor

        /// <summary>
        /// Initialize new instance of VsApplicationSettings.
        /// </summary>
        public VsApplicationSettings()
        {
            // The lock is per instance, so two settings objects writing the same file are not
            // serialized against each other.
            _locker = new object();

            // Create path to settings
            _storageDir = VsApplication.StorageDir;
            // One fixed file inside StorageDir, used by every instance.
            _settingsFile = Path.Combine(VsApplication.StorageDir, string.Format(CultureInfo.InvariantCulture, "{0}.settings", "VPN Shield"));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets version of setting.
        /// </summary>
        [XmlIgnore]
        public int CurrentVersion
        {
            // Raise this only together with a new upgrade step in InitVersioningSettings. Files
            // with a lower SettingsVersion are upgraded on Load.
            get { return 2; }
        }

        /// <summary>
        /// Gets or sets value that indicates settings version.
        /// </summary>
        [XmlElement]
        public int SettingsVersion { get; set; }

        /// <summary>
        /// Gets or sets value that indicates logger level for each event.
        /// </summary>
        [XmlElement]
        public VsLoggerLevel LoggerLevel { get; set; }
        
        /// <summary>
        /// Gets or sets value that indicates that the application will start automatically at system start-up.
        /// </summary>
        [XmlElement]
        public bool StartAutomatically { get; set; }

        /// <summary>
        /// Gets or sets value that indicates whether the application will automatically reconnect when the connection dropped.
        /// </summary>
        [XmlElement]
        public bool ReconnectAutomatically { get; set; }

        /// <summary>
        /// Gets or sets value that indicates whether connect ather start application... 
        /// </summary>
        [XmlElement]
        public bool ConnectAutomatically { get; set; }

        /// <summary>
        /// Gets or sets value that indicates whether use custom vpn profile.
        /// </summary>
        [XmlElement]
        public bool UseCustomVpnProfile { get; set; }

        /// <summary>
        /// Gets or sets value that indicates whether this instance represent a new settings.
        /// </summary>
        [XmlElement]
        public bool IsNew { get; set; }

        /// <summary>
        /// Represent default vpn profiles.
        /// </summary>
        [XmlElement]
        public string DefaultVpnProfiles { get; set; }

        /// <summary>
        /// Gets or sets vpn custom profile id.
        /// </summary>
        [XmlElement]
        public Guid CustomVpnProfileId { get; set; }

        /// <summary>
        /// Gets or sets vpn created profile ids.
        /// </summary>
        [XmlArray]
        public List<Guid> CreatedVpnProfileIds { get; set; }

        /// <summary>
        /// Gets or sets vpn default profile id.
        /// </summary>
        [XmlElement]
        public Guid DefaultVpnProfileId { get; set; }

        /// <summary>
        /// Gets or sets default vpn strategy at creating profile.
        /// </summary>
        [XmlElement]
        public VpnStrategyUi DefaultVpnStrategy { get; set; }

        /// <summary>
        /// Gets or sets account's email.
        /// </summary>
        [XmlElement]
        public string AccountEmail { get; set; }

        /// <summary>
        /// Represent session id that present a account.
        /// </summary>
        [XmlElement]
        public string AccountSessionId { get; set; }

        /// <summary>
        /// Represent vpn login.
        /// </summary>
        [XmlElement]
        public string AccountLogin { get; set; }

        /// <summary>
        /// Represent hash value for vpn profiles.
        /// </summary>
        [XmlElement]
        public string DefaultVpnProfilesHash { get; set; }

        /// <summary>
        /// Gets or sets wait server task timeout in minutes.
        /// </summary>
        [XmlElement]
        public double WaitServerTaskTimeout { get; set; }

        /// <summary>
        /// Gets or sets wait for task timeout in minutes.
        /// </summary>
        [XmlElement]
        public double WaitToTaskTimeout { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Read a serialized values.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void Load()
        {
            // Read and parse failures are logged and treated like a missing file, and Init then
            // falls back to defaults.
            lock (_locker)
            {
                VsApplicationSettings copy = null;

                // Check if file exists.
                if (File.Exists(_settingsFile))
                {
                    try
                    {
                        string xml;

                        // Read content
                        using (var fileStream = File.OpenRead(_settingsFile))
                        using (var streamReader = new StreamReader(fileStream, Encoding.UTF8))
                        {
                            xml = streamReader.ReadToEnd();
                        }

                        // Deserialize readed content
                        if (xml.IsValid())
                        {
                            // Content rejected by IsValid leaves copy null, so defaults are used.
                            copy = VsSerializer.FromXml<VsApplicationSettings>(xml);
                        }
                    }
                    catch (Exception exception)
                    {
                        VsLogger.Error("Load user settings failed. {0}", exception);
                    }
                }

                // Initialize properties based on a new value.
                Init(copy);
            }
        }

        /// <summary>
        /// Writes the value of this instance to storage.
        /// </summary>
        public void Save()
        {
            // Serializing before deleting means a serialization failure leaves the old file in
            // place. A failure after the delete leaves no file, and the next Load then yields
            // defaults.
            lock (_locker)
            {
                // Create structure
                if (!Directory.Exists(_storageDir))
                {
                    Directory.CreateDirectory(_storageDir);
                }

                // Serialize object
                var xml = VsSerializer.ToXml(this);

                // Delete if exists.
                if (File.Exists(_settingsFile))
                {
                    File.Delete(_settingsFile);
                }

                // Write binary file.
                using (var fileStream = File.Open(_settingsFile, FileMode.Create))
                {
                    var content = Encoding.UTF8.GetBytes(xml);
                    fileStream.Write(content, 0, content.Length);
                }
            }
        }
        
        /// <summary>
        /// Copies every value from source onto this instance, then runs the upgrade steps, then
        /// applies the dev override.
        /// </summary>
        private void Init(VsApplicationSettings source = null)
        {
            // Create a fake object to handle null parameter.
            if (source == null)
            {
                // SettingsVersion 0 makes both upgrade steps run on these defaults. The effective
                // first-run values are therefore L2TP with timeouts of 120 and 60 minutes, not the
                // PPTP, 60 and 30 set here.
                source = new VsApplicationSettings
                         {
                             SettingsVersion = 0,
                             LoggerLevel = VsLoggerLevel.Debug | VsLoggerLevel.Information | VsLoggerLevel.Warning | VsLoggerLevel.Error,
                             StartAutomatically = true,
                             ConnectAutomatically = true,
                             ReconnectAutomatically = true,
                             UseCustomVpnProfile = false,
                             DefaultVpnProfiles = null,
                             CustomVpnProfileId = Guid.Empty,
                             CreatedVpnProfileIds = new List<Guid>(),
                             DefaultVpnProfileId = Guid.Empty,
                             DefaultVpnStrategy = VpnStrategyUi.PPTP,
                             AccountEmail = null,
                             AccountSessionId = null,
                             AccountLogin = null,
                             DefaultVpnProfilesHash = null,
                             WaitServerTaskTimeout = 60,
                             WaitToTaskTimeout = 30
                         };
            }

            // Initialize properties from source
            ObjectReflectionExt.VsCopier(this, source, null);

            // Power of upgrade
            InitVersioningSettings();

            // Applied after the copy and the upgrade, so a dev machine always logs Debug whatever
            // level is stored. The next Save writes that level back.
            if (VsApplication.IsDevEnvironment)
            {
                LoggerLevel |= VsLoggerLevel.Debug;
            }
        }

        #region Versioning

        /// <summary>
        /// Steps run in sequence, and each raises SettingsVersion, so a version-0 file passes
        /// through 0 to 1 and then 1 to 2 in one call. A version above CurrentVersion or below zero
        /// skips every step and is just reset.
        /// </summary>
        private void InitVersioningSettings()
        {
            if (SettingsVersion == CurrentVersion)
            {
                return;
            }

            // Initial version
            if (SettingsVersion == 0)
            {
                InitVersioningSettingsFrom0To1();
            }

            // Upgrade from 1 version
            if (SettingsVersion == 1)
            {
                // A separate if, not else, so a file just raised from 0 continues into this step.
                InitVersioningSettingsFrom1To2();
            }

            // Update to current
            SettingsVersion = CurrentVersion;
        }
        
        /// <summary>
        /// Version ++
        /// ->  VpnStrategyUi has changed from PPtP to L2TP
        /// </summary>
        private void InitVersioningSettingsFrom0To1()
        {
            // Overwrites whatever strategy the file held, not only the default.
            DefaultVpnStrategy = VpnStrategyUi.L2TP;
            SettingsVersion = 1;
        }

        /// <summary>
        /// Version ++
        /// -> initilialize wait server task timeout [120 minute]
        /// -> initilialize wait to task timeout [60 minute]
        /// </summary>
        void InitVersioningSettingsFrom1To2()
        {
            // Overwrites any stored timeouts, which are in minutes.
            WaitServerTaskTimeout = 120;
            WaitToTaskTimeout = 60;
            SettingsVersion = 2;
        }

        #endregion

        #endregion

        #region Fields

        private readonly object _locker;
        private string _storageDir;
        private string _settingsFile;

        #endregion
    }
}
