using System;
using System.Collections.Generic;
using System.Management;
using PrileRex.Common.Tools.Wel;

namespace PrileRex.Common.Utility
{
    /// <summary>
    /// Reads system information through WMI.
    /// </summary>
    public static class VsWmi
    {
        /// <summary>
        /// Runs a WMI query and adds the values of the given properties of each object found.
        /// </summary>
        /// <param name="result">The list that gets the values.</param>
        /// <param name="query">The WQL query.</param>
        /// <param name="props">The names of the properties to read.</param>
        public static void Execute(List<object> result, string query, params string[] props)
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher(query))
                using (var items = searcher.Get())
                {
                    foreach (var item in items)
                    {
                        foreach (var prop in props)
                        {
                            var value = item[prop];
                            if (value != null)
                            {
                                result.Add(value);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VsLogger.Warning("VsWmi.Execute \"{0}\": {1}", query, ex.Message);
            }
        }
    }
}
