/*
 * Integer keys for menu items, grouped in bands of ten so related items share a range.
 */
namespace PrileRex.Tools.Ui
{
    struct MenuKeys
    {
        public const int Wlan = 11;

        public const int Subscribe = 12;
        public const int SubscribeMessage = 13;

        public const int DefinedSelectedEntry = 21;
        public const int DefinedEntriesItems = 22;

        public const int CustomSelectedEntry = 30;
        /// <summary>
        /// Custom entries take keys from this value up to CustomEntriesItemsEnd, 31 through 35.
        /// </summary>
        public const int CustomEntriesItemsBegin = 31;
        public const int CustomEntriesItemsEnd = 35;

        public const int AppPreferences = 50;
        public const int SystemNetworkPreferences = 60;
        public const int SystemNetworkConnectionsPreferences = 70;

        public const int AppExit = 100;
    }
}
