/*
 * Data contract for the reply that carries the login URL, read from the "login_url" key.
 */
using System;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;

namespace PrileRex.Common.Models.ApiServer.Results
{
    [DataContract()]
    [Serializable]
    public class LinkLoginResponseData : IResponseData
    {
        /// <summary>
        /// Answer from the server contains the link to login
        /// </summary>
        [DataMember(Name = "login_url", Order = 1)]
        public string LinkLogin { get; set; }

        #region Implementation of IResponseData

        /// <summary>
        /// Explicit implementation, callable only through IResponseData; every reply is treated as
        /// valid.
        /// </summary>
        bool IResponseData.IsValid()
        {
            return true;
        }

        #endregion
    }
}
