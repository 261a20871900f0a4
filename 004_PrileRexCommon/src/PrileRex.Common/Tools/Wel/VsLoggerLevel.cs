/*
 * Flag levels combine by bits, for example Warning | Error = 12.
 */
using System;

namespace PrileRex.Common.Tools.Wel
{
    [Flags]
    public enum VsLoggerLevel
    {
        None = 0,
        Debug = 1,
        Information = 2,
        Warning = 4,
        Error = 8
    }
}
