/*
 * Event data carrying the value before and after a change of any type T, with both properties
 * settable after construction.
 */
using System;

namespace PrileRex.Common.Models.EventsArgs
{
    public class GenericChangedEventArgs<T> : EventArgs
    {
        public GenericChangedEventArgs()
        { }

        public GenericChangedEventArgs(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; set; }

        public T NewValue { get; set; }
    }
}
