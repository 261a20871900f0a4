/*
 * Registry that finds service classes by reflection and keeps one instance per key type. Scanning
 * covers loaded assemblies whose full name contains "VpnShield" and looks for concrete classes
 * with VsServiceAttribute. For each, it creates an instance of the attribute's Value type and
 * registers it under InheritedFrom. Each assembly is scanned at most once, and the first
 * registration for a key wins. A lookup miss triggers one rescan, which picks up assemblies loaded
 * since the last scan.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using PrileRex.Common.Tools.Attributes;
using PrileRex.Common.Tools.Extensions.System;

namespace PrileRex.Common.Tools.Services
{
    public class VsServicesContainer
    {
        /// <summary>
        /// Full names of assemblies already scanned, compared ignoring case; the set also serves as
        /// the lock that keeps scans from running concurrently.
        /// </summary>
        private readonly HashSet<String> _processedAssemblies;
        private readonly Dictionary<Type, object> _services;

        public VsServicesContainer()
        {
            _processedAssemblies = new HashSet<String>(StringComparer.InvariantCultureIgnoreCase);
            _services = new Dictionary<Type, object>();
            Initialize();
        }

        protected void Initialize()
        {
            lock (_processedAssemblies)
            {
                var services = new List<VsServiceAttribute>();

                var assemblies = AppDomain.CurrentDomain.GetAssemblies();
                // The Add inside Where both filters and records the assembly; the query is lazy,
                // so the recording happens during the foreach below, still inside the lock.
                var processAssemblies = assemblies
                    .Where(item => item.FullName.ContainsInvariant("VpnShield"))
                    .Where(assembly => _processedAssemblies.Add(assembly.FullName));

                var serviceTypesByAssembly = processAssemblies
                    .Select(assembly =>
                        assembly.GetTypes()
                            .Where(item => item.IsClass && !item.IsAbstract)
                            .Where(item => item.GetCustomAttributes(typeof(VsServiceAttribute), true).Length > 0)
                    );

                foreach (var serviceTypes in serviceTypesByAssembly)
                {
                    // Only the first VsServiceAttribute found on a type is used.
                    services.AddRange(serviceTypes
                        .Select(type => type.GetCustomAttributes(typeof(VsServiceAttribute), true).Cast<VsServiceAttribute>().FirstOrDefault())
                        .Where(instanceAttr => instanceAttr != null));
                }

                foreach (var item in services)
                {
                    // Passing true lets a non-public parameterless constructor be used.
                    AddService(item.InheritedFrom, Activator.CreateInstance(item.Value, true));
                }
            }
        }

        public void AddService(Type inheritedFrom, object instance)
        {
            if (inheritedFrom == null)
            {
                throw new ArgumentNullException("inheritedFrom");
            }

            // A null instance passes this check and is stored, so GetService later returns null
            // for that key.
            if ((instance != null)
                && !inheritedFrom.IsInstanceOfType(instance))
            {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Service not implementing the interface {0}.", inheritedFrom.Name));
            }
            lock (_services)
            {
                // A second registration for the same key is silently ignored.
                if (!_services.ContainsKey(inheritedFrom))
                {
                    _services.Add(inheritedFrom, instance);
                }
            }
        }

        /// <summary>
        /// Tries the registry first. On a miss, it rescans once, unless T's own assembly was
        /// already scanned, since a rescan could not add T then. A second miss after that rescan
        /// returns default(T).
        /// </summary>
        public T GetService<T>()
        {
            var initialized = false;
            while (true)
            {
                var type = typeof(T);
                lock (_services)
                {
                    if (_services.ContainsKey(type))
                    {
                        return (T)_services[type];
                    }
                }

                lock (_processedAssemblies)
                {
                    if (initialized || _processedAssemblies.Contains(type.Assembly.FullName))
                    {
                        return default(T);
                    }
                }

                Initialize();
                initialized = true;
            }
        }
    }
}
