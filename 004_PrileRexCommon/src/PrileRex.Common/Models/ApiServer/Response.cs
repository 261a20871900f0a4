using System.Runtime.Serialization;

namespace PrileRex.Common.Models.ApiServer
{
    /// <summary>
    /// An answer of the account API: its data on success, else its error.
    /// </summary>
    [DataContract]
    public class Response<T>
    {
        [DataMember(Name = "success")]
        public bool Success { get; set; }

        [DataMember(Name = "data")]
        public T Data { get; set; }

        [DataMember(Name = "error")]
        public Error Error { get; set; }
    }

    public static class ResponseExt
    {
        public static bool IsValid<T>(this Response<T> extensible)
        {
            return extensible != null && extensible.Success;
        }

        public static bool IsNotValid<T>(this Response<T> extensible)
        {
            return !IsValid(extensible);
        }
    }
}
