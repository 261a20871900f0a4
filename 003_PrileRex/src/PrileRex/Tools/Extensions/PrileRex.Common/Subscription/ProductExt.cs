/*
 * Turns a subscription product's expiration date into remaining-time values and display strings
 * for the form and menu labels, all built on GetDaysLeft.
 */
using System;
using PrileRex.Common.Models.ApiServer.Results;
using System.Globalization;

namespace PrileRex.Tools.Extensions.PrileRex.Common.Subscription
{
    public static class ProductExt
    {
        public static string GetDisplayExpirationDate(this Product extensible)
        {
            return extensible.ExpirationDate.ToString("d MMM yyyy");
        }

        /// <summary>
        /// Returns fractional days until expiration, measured against UtcNow. An unset date
        /// (MinValue) or one already past gives 0.
        /// </summary>
        public static double GetDaysLeft(this Product extensible)
        {
            double daysLeft = 0;

            if (extensible.ExpirationDate != DateTime.MinValue)
            {
                if (extensible.ExpirationDate > DateTime.UtcNow)
                {
                    daysLeft = (extensible.ExpirationDate - DateTime.UtcNow).TotalDays;
                }
            }

            return daysLeft;
        }

        /// <summary>
        /// At one day or more it shows whole days, truncated, so 3.7 gives "3". Below that the
        /// fraction is added to midnight and shown as hours and minutes, so 0.25 gives "06:00".
        /// </summary>
        public static string GetDisplayDaysLeft(this Product extensible)
        {
            double daysLeft = extensible.GetDaysLeft();
            if (daysLeft >= 1)
                return ((int)daysLeft).ToString();

            DateTime time = DateTime.Today.Add(TimeSpan.FromDays(daysLeft));
            return time.ToString("HH:mm");
        }

        public static string GetSubscribedUntilFormLabel(this Product extensible)
        {
            double daysLeft = extensible.GetDaysLeft();
            // Zero days left covers both expired and unset dates, so either case shows the expired
            // message.
            if (daysLeft <= 0)
                return Strings.SubscriptionExpiredMessage;

            return string.Format(CultureInfo.InvariantCulture, Strings.SubscriptionValidTpl, extensible.GetDisplayExpirationDate(), string.Format(CultureInfo.InvariantCulture, Strings.DaysLeftTpl, extensible.GetDisplayDaysLeft()));
        }

        public static string GetSubscribedUntilMenuLabel(this Product extensible)
        {
            double daysLeft = extensible.GetDaysLeft();
            if (daysLeft <= 0)
                return Strings.SubscriptionExpiredMessage;

            return string.Format(CultureInfo.InvariantCulture, Strings.SubscribedUntilMenuTpl, extensible.GetDisplayExpirationDate(), string.Format(Strings.DaysLeftTpl, extensible.GetDisplayDaysLeft()));
        }
    }
}
