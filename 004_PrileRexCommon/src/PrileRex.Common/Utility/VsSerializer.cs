/*
 * Converts objects to and from XML with XmlSerializer and to and from JSON with
 * DataContractJsonSerializer, as UTF-8 text. The base64 and encrypted variants only wrap the JSON
 * path: they decode or decrypt to a JSON string before parsing, or serialize before encrypting. As
 * a result, every JSON form shares one settings object.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml.Serialization;

namespace PrileRex.Common.Utility
{
    /// <summary>
    /// XML and JSON (DataContract) serialization, plain, base64 or encrypted.
    /// </summary>
    public static class VsSerializer
    {
        /// <summary>
        /// Shared by FromJson and ToJson so both directions agree: dictionaries are written as
        /// plain JSON objects, and dates use one fixed pattern in which K adds the time-zone
        /// offset.
        /// </summary>
        private static readonly DataContractJsonSerializerSettings JsonSettings = new DataContractJsonSerializerSettings
        {
            UseSimpleDictionaryFormat = true,
            DateTimeFormat = new DateTimeFormat("yyyy-MM-dd'T'HH:mm:ssK")
        };

        public static T FromXml<T>(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        public static T FromXml<T>(byte[] xml)
        {
            using (var stream = new MemoryStream(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }

        public static string ToXml(object value)
        {
            using (var stream = new MemoryStream())
            {
                // UTF8Encoding(false) writes no byte-order mark, so the returned string does not
                // start with one.
                new XmlSerializer(value.GetType()).Serialize(new StreamWriter(stream, new UTF8Encoding(false)), value);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static T FromJson<T>(string json)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                return (T)new DataContractJsonSerializer(typeof(T), JsonSettings).ReadObject(stream);
            }
        }

        public static string ToJson(this object value)
        {
            using (var stream = new MemoryStream())
            {
                new DataContractJsonSerializer(value.GetType(), JsonSettings).WriteObject(stream, value);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static T FromBase64Json<T>(string base64)
        {
            return FromJson<T>(Encoding.UTF8.GetString(System.Convert.FromBase64String(base64)));
        }

        public static T FromJsonDecrypt<T>(string encrypted)
        {
            string json;
            // A failed decrypt gives default(T), which is null for reference types, instead of
            // throwing.
            return VsCryptography.Decrypt(encrypted, out json) ? FromJson<T>(json) : default(T);
        }

        public static string ToJsonEncrypt(this object value)
        {
            string result;
            // Returns null when encryption fails.
            return VsCryptography.Encrypt(ToJson(value), out result) ? result : null;
        }
    }
}
