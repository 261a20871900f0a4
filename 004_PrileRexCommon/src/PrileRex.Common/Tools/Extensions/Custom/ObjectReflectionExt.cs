using System;
using System.Linq;
using System.Reflection;

namespace PrileRex.Common.Tools.Extensions.Custom
{
    public static class ObjectReflectionExt
    {
        /// <summary>
        /// Copies the value of each readable and writable public property of source to target.
        /// </summary>
        /// <param name="target">The object to write.</param>
        /// <param name="source">The object to read.</param>
        /// <param name="filter">Tells which properties to copy; all when null.</param>
        public static void VsCopier(object target, object source, Func<PropertyInfo, bool> filter)
        {
            var properties = target.GetType()
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(item => item.CanRead && item.CanWrite && item.GetIndexParameters().Length == 0)
                .Where(item => filter == null || filter(item));

            foreach (var property in properties)
            {
                property.SetValue(target, property.GetValue(source, null), null);
            }
        }
    }
}
