using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using PrileRex.Common.Tools.Extensions.System;
using PrileRex.Common.Utility;

namespace PrileRex.Common
{
    /// <summary>
    /// Represent the source of the informations about application.
    /// </summary>
    public sealed class VsApplication
    {
        #region Fields

        /// <summary>
        /// Lazily filled caches with no locking. Concurrent first reads may each compute the value.
        /// </summary>
        private static Version _version;

        private static string _machineId;

        private static string _storageDir;

        #endregion

        #region Properties

        /// <summary>
        /// Gets short product name.
        /// </summary>
        public static string ProductShortName
        {
            [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "locValue")]
            get
            {
                return "VPN Shield";
            }
        }

        /// <summary>
        /// Gets long product name.
        /// </summary>
        public static string ProductLongName
        {
            [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "locValue")]
            get
            {
                return string.Format(CultureInfo.InvariantCulture,
                                     "{0} {1}",
                                     "Zenroren z o.o.",
                                     "VPN Shield");
            }
        }

        /// <summary>
        /// Gets current machine id.
        /// </summary>
        public static string MachineId
        {
            get
            {
                if (_machineId.IsNotValid())
                {
                    // Query order fixes the order of parts: volume serial, board serial, product.
                    // Values A, B, C give "A-B-C". Reordering the queries changes every machine's
                    // id.
                    var tempId = new List<object>();

                    // From VolumeSerialNumber get serial number for disk
                    VsWmi.Execute(tempId, "SELECT VolumeSerialNumber FROM Win32_LogicalDisk WHERE DeviceID = 'C:'", "VolumeSerialNumber");

                    // From SerialNumber and Product get serial number for mothther board.
                    VsWmi.Execute(tempId, "SELECT SerialNumber, Product FROM Win32_BaseBoard", "SerialNumber", "Product");

                    // Merge
                    _machineId = string.Join("-", tempId.ToArray());
                }

                return _machineId;
            }
        }

        /// <summary>
        /// Gets value that indicates whether the current environment is dev environment.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "local")]
        public static bool IsDevEnvironment
        {
            get
            {
                // Developer
                return (string.Equals(MachineId, "DC7BF666-H55M-LE") ||
                        string.Equals(MachineId, "FE75B275-H55M-LE") ||

                        // Testeri
                        string.Equals(MachineId, "548EFFB7-MT7024021505992"));
            }
        }

        /// <summary>
        /// Gets path to catalog that provide CommonApplicationData and VPN Shield child catalog.
        /// </summary>
        public static string StorageDir
        {
            get
            {
                if (_storageDir.IsNotValid())
                {
                    // Machine-wide CommonApplicationData, so all users share one folder and one
                    // settings file.
                    _storageDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                               "Zenroren z o.o.",
                                               "VPN Shield");
                }

                return _storageDir;
            }
        }

        /// <summary>
        /// Gets current product version.
        /// </summary>
        public static Version Version
        {
            get
            {
                if (_version == null)
                {
                    // Version of the assembly that contains this class, not of the entry
                    // executable.
                    _version = Assembly.GetExecutingAssembly().GetName().Version;
                }

                return _version;
            }
        }

        #endregion
    }
}
