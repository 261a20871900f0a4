/*
 * Checks UI input: logins must be letters, digits, underscores or hyphens; passwords must be at
 * least five characters; e-mails must parse as a MailAddress, and may be optional.
 */
using System.Net.Mail;
using System.Text.RegularExpressions;
using PrileRex.Common.Tools.Extensions.System;

namespace PrileRex.Tools.Ui
{
    internal static class ValidatorHelper
    {
        public static bool IsValidLogin(string source)
        {
            if(!source.IsValid())
                return false;

            // \w already covers digits and underscores, so the hyphen is the only extra character.
            // "user-1" passes and "user.1" fails.
            var regex = new Regex(@"^[\w\d\-_]+$");
            return regex.IsMatch(source);
        }

        public static bool IsValidPassword(string source)
        {
            if (!source.IsValid())
                return false;

            // "." does not match a line break, so a password containing a newline fails.
            var regex = new Regex(@"^.{5,}$");
            return regex.IsMatch(source);
        }

        public static bool IsValidEmail(string source, bool required = false)
        {
            // When the e-mail is optional, an empty or otherwise invalid value according to
            // IsNotValid counts as valid.
            if(required == false && source.IsNotValid())
                return true;

            MailAddress mail = null; 
            try
            {
                mail = new MailAddress(source);
            }
            catch
            {
            }

            return mail != null;
        }
    }
}
