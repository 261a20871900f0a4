/*
 * Extension methods that read a Subscription: validity is a null check plus the IResponseData
 * check. GetProduct builds a Product from RawResult fields, and GetProfile decodes
 * RawResult.Profile from base64 JSON. Both return null for an invalid subscription. Expiry
 * compares the product's expiration with the current UTC time, and GetHash condenses expiration,
 * credentials and servers into one MD5 string.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using PrileRex.Common.Utility;

namespace PrileRex.Common.Models.ApiServer.Results
{
    public static class SubscriptionExt
    {
        public static bool IsValid(this Subscription extensible)
        {
            var result = extensible != null && ((IResponseData)extensible).IsValid();
            return result;
        }

        public static bool IsNotValid(this Subscription extensible)
        {
            var result = !IsValid(extensible);
            return result;
        }

        /// <summary>
        /// An invalid subscription counts as expired because GetProduct returns null for it, and an
        /// expiration equal to the current instant also counts as expired.
        /// </summary>
        public static bool IsExpired(this Subscription extensible)
        {
            var product = GetProduct(extensible);
            if ((product != null)
                && (product.ExpirationDate > DateTime.UtcNow))
            {
                return false;
            }
            return true;
        }

        public static bool IsNotExpired(this Subscription extensible)
        {
            var product = GetProduct(extensible);
            if ((product != null)
                && (product.ExpirationDate > DateTime.UtcNow))
            {
                return true;
            }
            return false;
        }

        public static string GetHash(this Subscription extensible)
        {
            // The early return guarantees GetProduct and GetProfile below are non-null, since they
            // apply the same validity test.
            if (IsNotValid(extensible))
            {
                return null;
            }

            var sb = new StringBuilder();

            var product = GetProduct(extensible);
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0}", product.ExpirationDate.Ticks);

            var profile = GetProfile(extensible);
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0}", profile.Login);
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0}", profile.Password);
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0}", profile.SharedSecret);

            // Sorting servers by address, ignoring case, keeps the hash the same however the
            // profile orders them.
            foreach (var item in profile.Servers.OrderBy(item => item.Address, StringComparer.InvariantCultureIgnoreCase))
            {
                sb.AppendFormat(CultureInfo.InvariantCulture, "[{0}-{1}-{2}]", item.Address, item.RegionName, item.RawStrategies);
            }


            string result;
            // The whole string is lowercased first, so login, password or secret values differing
            // only in letter case give the same hash.
            VsCryptography.ComputeMd5Hash(sb.ToString().ToLowerInvariant(), out result);
            return result;
        }

        public static Product GetProduct(this Subscription extensible)
        {
            if (IsValid(extensible))
            {
                var subscriptionData = extensible.RawResult;
                var product = new Product(subscriptionData.ProductId, subscriptionData.ExpirationDate);
                return product;
            }
            return null;
        }

        public static Profile GetProfile(this Subscription extensible)
        {
            if (IsValid(extensible))
            {
                // A new Profile is deserialized on every call, so GetHash decodes the profile
                // again rather than reusing an earlier result.
                var result = VsSerializer.FromBase64Json<Profile>(extensible.RawResult.Profile);
                return result;
            }
            return null;
        }
    }
}
