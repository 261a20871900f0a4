/*
 * Event data for a Wi-Fi change: the affected interface and the notification with its new state,
 * both fixed at construction.
 */
using System;
using PrileRex.Common.Entries;

namespace PrileRex.Common.Models.EventsArgs
{
    public class WlanConnectionStateChangedArgs : EventArgs
    {
        public WlanConnectionStateChangedArgs(WlanInterface wlanInterface, WlanNotification notification)
        {
            Interface = wlanInterface;
            Notification = notification;
        }

        public WlanInterface Interface { get; private set; }

        public WlanNotification Notification { get; private set; }
    }
}
