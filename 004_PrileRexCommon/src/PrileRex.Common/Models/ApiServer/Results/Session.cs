/*
 * A login session read from JSON: the session token and the user's email.
 */
using System.Runtime.Serialization;

namespace PrileRex.Common.Models.ApiServer.Results
{
    [DataContract]
    public class Session
    {
        [DataMember(Name = "token")]
        public string Token { get; set; }

        [DataMember(Name = "email")]
        public string UserEmail { get; set; }
    }
}
