/*
 * A server message read from JSON, with derived views: a decoded title, the text stripped of tags,
 * and its age in seconds.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;

namespace PrileRex.Common.Models.ApiServer.Results
{
    public enum MessageType
    {
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// A message of the server to its users.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MessageData
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "type")]
        public MessageType Type { get; set; }

        /// <summary>
        /// Title, base64.
        /// </summary>
        [DataMember(Name = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Text, may hold HTML tags.
        /// </summary>
        [DataMember(Name = "text")]
        public string Text { get; set; }

        [DataMember(Name = "link")]
        public string Link { get; set; }

        [DataMember(Name = "date")]
        public DateTime Date { get; set; }

        public string Base64DecodedTitle
        {
            // A null title decodes to an empty string; a title that is not valid base64 throws
            // FormatException.
            get { return Encoding.UTF8.GetString(Convert.FromBase64String(Title ?? string.Empty)); }
        }

        public string TagFreeText
        {
            // Removes anything between angle brackets, e.g. "<b>Hi</b> all" becomes "Hi all";
            // entities stay encoded.
            get { return Regex.Replace(Text ?? string.Empty, "<[^>]*>", string.Empty); }
        }

        public double TimeDifferenceInSeconds
        {
            // Positive for past dates, e.g. 3600 for one an hour ago; a date of unspecified kind
            // is taken as local time.
            get { return (DateTime.UtcNow - Date.ToUniversalTime()).TotalSeconds; }
        }
    }
}
