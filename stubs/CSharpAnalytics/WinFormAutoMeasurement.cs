// Stand-in for the CSharpAnalytics library (WinFormAutoMeasurement): instead of sending hits it appends them to
// hits.log in its folder, holding them back while IsInternetAvailable says there is no connection.
using System;
using System.Collections.Generic;
using System.IO;

namespace CSharpAnalytics
{
    /// <summary>
    /// The WinForms measurement: keeps the hits in a folder.
    /// </summary>
    public class WinFormAutoMeasurement
    {
        private readonly string hitsFile;
        private readonly List<string> pending = new List<string>();

        /// <param name="folderPath">Folder that holds the hits file (created if missing).</param>
        public WinFormAutoMeasurement(string folderPath)
        {
            hitsFile = Path.Combine(folderPath, "hits.log");
        }

        /// <summary>
        /// Tells whether hits may be sent now; while it answers false they are held back.
        /// </summary>
        public Func<bool> IsInternetAvailable { get; set; }

        internal void Send(string line)
        {
            lock (pending)
            {
                pending.Add(line);
                if (IsInternetAvailable != null && !IsInternetAvailable())
                    return;

                Directory.CreateDirectory(Path.GetDirectoryName(hitsFile));
                File.AppendAllLines(hitsFile, pending);
                pending.Clear();
            }
        }
    }
}
