/*
 * Reads, writes and removes the credentials RAS stores for a phone-book entry, passing a null
 * phone-book path. User name, password and domain are handled together under one mask. The
 * pre-shared key needs a separate call, and its value comes back in szPassword. Reads log a
 * failure and return empty fields, while writes and deletes throw an exception built by RasHelper.
 */
namespace PrileRex.Network.Extensions.PrileRex.Common.Entries
{
    using global::System;
    using global::PrileRex.Common.Entries;
    using global::PrileRex.Common.Tools.Extensions.System;
    using global::PrileRex.Common.Tools.Wel;
    using global::PrileRex.Common.Utility;
    using global::PrileRex.Network.Api.Ras;
    using global::PrileRex.Network.Api.Ras.Enums;
    using global::PrileRex.Network.Api.Ras.Structures;

    /// <summary>
    /// Extension methods for VpnCredential: the credentials RAS keeps for an entry.
    /// </summary>
    public static class VpnCredentialExt
    {
        /// <summary>
        /// One mask for the three user fields, so they are always loaded and saved as a unit.
        /// </summary>
        private const RasCredentialsMask UserCredentials = RasCredentialsMask.UserName | RasCredentialsMask.Password | RasCredentialsMask.Domain;

        /// <summary>
        /// Loads the credentials saved for the entry, and its pre-shared key when withSharedSecret.
        /// </summary>
        public static void Load(this VpnCredential extensible, string entryName, bool withSharedSecret)
        {
            var credentials = GetCredentials(entryName, UserCredentials);
            extensible.UserName = credentials.szUserName;
            extensible.Password = credentials.szPassword;
            extensible.Domain = credentials.szDomain;
            if (withSharedSecret)
            {
                // The key arrives in the szPassword field of a second RasCredentials, so it needs
                // its own call and mask.
                extensible.SharedSecret = GetCredentials(entryName, RasCredentialsMask.PreSharedKey).szPassword;
            }
        }

        /// <summary>
        /// Saves the credentials for the entry, with the pre-shared key if there is one.
        /// </summary>
        public static void Save(this VpnCredential extensible, string entryName)
        {
            SetCredentials(entryName, new RasCredentials { dwMask = UserCredentials, szUserName = extensible.UserName, szPassword = extensible.Password, szDomain = extensible.Domain }, false);
            // When SharedSecret fails IsValid, no key call is made, so a key already stored for
            // the entry is left as it is.
            if (extensible.SharedSecret.IsValid())
            {
                SetCredentials(entryName, new RasCredentials { dwMask = RasCredentialsMask.PreSharedKey, szPassword = extensible.SharedSecret }, false);
            }
        }

        /// <summary>
        /// Deletes the credentials saved for the entry.
        /// </summary>
        public static void Delete(this VpnCredential extensible, string entryName)
        {
            // clear set to true with all four mask bits removes the user fields and the key in a
            // single call.
            SetCredentials(entryName, new RasCredentials { dwMask = UserCredentials | RasCredentialsMask.PreSharedKey }, true);
        }

        private static RasCredentials GetCredentials(string entryName, RasCredentialsMask mask)
        {
            var credentials = new RasCredentials { dwMask = mask };
            credentials.Init();
            // dwMask, set above, selects which fields to fetch; Init has to run first so dwSize is
            // filled in.
            var dwResult = RasNativeMethods.RasGetCredentials(null, entryName, ref credentials);
            if (dwResult != 0)
            {
                VsLogger.Warning("Credentials of \"{0}\" not loaded. Error: {1}", entryName, dwResult);
                // A failure returns a default struct, so the caller's string fields read back as
                // null.
                return new RasCredentials();
            }

            return credentials;
        }

        private static void SetCredentials(string entryName, RasCredentials credentials, bool clear)
        {
            credentials.Init();
            var dwResult = RasNativeMethods.RasSetCredentials(null, entryName, ref credentials, clear);
            if (dwResult != 0)
            {
                // The error type tells callers whether a delete or a save failed; Guid.Empty is
                // passed because only the entry name is known here.
                throw RasHelper.CreateException(dwResult, clear ? VsErrorType.Delete : VsErrorType.SetProperties, Guid.Empty, entryName);
            }
        }
    }
}
