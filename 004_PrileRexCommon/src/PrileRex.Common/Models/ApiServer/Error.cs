/*
 * An API error read from JSON code and message members.
 */
using System.Globalization;
using System.Runtime.Serialization;
using PrileRex.Common.Models.ApiServer.Enums;

namespace PrileRex.Common.Models.ApiServer
{
    [DataContract]
    public class Error
    {
        [DataMember(Name = "code")]
        public GenericError Code { get; set; }

        [DataMember(Name = "message")]
        public string Message { get; set; }

        public override string ToString()
        {
            // Prints the message, then the enum name, e.g. "taken (EmailRegistered)"; an undefined
            // code prints its number.
            return string.Format(CultureInfo.InvariantCulture, "{0} ({1})", Message, Code);
        }
    }
}
