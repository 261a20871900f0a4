using System;
using System.Runtime.Serialization;

namespace PrileRex.Common.Models.ApiServer.Requests
{
    /// <summary>
    /// The body of an account API call: only the members the call sets are sent.
    /// </summary>
    [DataContract]
    public class ApiRequest
    {
        [DataMember(Name = "session", EmitDefaultValue = false)]
        public string Session { get; set; }

        [DataMember(Name = "login", EmitDefaultValue = false)]
        public string Login { get; set; }

        [DataMember(Name = "password", EmitDefaultValue = false)]
        public string Password { get; set; }

        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

        [DataMember(Name = "new_password", EmitDefaultValue = false)]
        public string NewPassword { get; set; }

        [DataMember(Name = "date", EmitDefaultValue = false)]
        public DateTime Date { get; set; }

        [DataMember(Name = "expiration_date", EmitDefaultValue = false)]
        public DateTime ExpirationDate { get; set; }

        [DataMember(Name = "topic", EmitDefaultValue = false)]
        public string Topic { get; set; }

        [DataMember(Name = "question", EmitDefaultValue = false)]
        public string Question { get; set; }

        [DataMember(Name = "screenshot", EmitDefaultValue = false)]
        public string Screenshot { get; set; }

        [DataMember(Name = "statistics", EmitDefaultValue = false)]
        public Statistics[] Statistics { get; set; }

        [DataMember(Name = "last_message_id")]
        public int LastMessageId { get; set; }

        [DataMember(Name = "version", EmitDefaultValue = false)]
        public string Version { get; set; }
    }
}
