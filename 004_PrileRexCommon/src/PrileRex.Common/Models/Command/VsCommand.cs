using System;
using System.Xml.Serialization;

namespace PrileRex.Common.Models.Command
{
    public enum VsCommandType
    {
        Subscribe
    }

    /// <summary>
    /// A command handed to the running program in a file.
    /// </summary>
    [Serializable]
    [XmlRoot]
    public class VsCommand
    {
        [XmlElement]
        public VsCommandType Type { get; set; }
    }
}
