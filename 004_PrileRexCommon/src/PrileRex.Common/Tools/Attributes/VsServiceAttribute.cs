/*
 * Marks a class for discovery by VsServicesContainer, which registers an instance of Value under
 * the key InheritedFrom.
 */
using System;

namespace PrileRex.Common.Tools.Attributes
{
    /// <summary>
    /// Inherited = true lets subclasses of a marked class be found by the container's inherited
    /// attribute lookup.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class VsServiceAttribute : Attribute
    {
        public VsServiceAttribute()
        {
        }

        public VsServiceAttribute(Type inheritedFrom, Type value)
        {
            InheritedFrom = inheritedFrom;
            Value = value;
        }

        public Type InheritedFrom
        {
            get;
            private set;
        }

        public Type Value
        {
            get;
            private set;
        }
    }
}
