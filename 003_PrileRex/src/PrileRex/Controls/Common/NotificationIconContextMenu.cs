/*
 * Builds and refreshes the notification-area context menu of a VPN client: network and
 * subscription labels, connect and disconnect items for defined and custom VPN entries, a country
 * submenu, and preference and quit commands. UpdateMenu clears the menu and lets each Create
 * routine fill a dictionary of numbered slots, then adds the slots in a fixed order with
 * separators. Disconnect items are also kept in two lists so that a one-second timer can rewrite
 * their connection durations while the menu is open. Data-manager work events and VPN state
 * changes rebuild the menu on the UI thread when it is visible. Connect and disconnect clicks run
 * their service calls on the thread pool.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using PrileRex.Common.Entries;
using PrileRex.Common.Models;
using PrileRex.Common.Models.ApiServer.Enums;
using PrileRex.Common.Models.ApiServer.Results;
using PrileRex.Common.Models.EventsArgs;
using PrileRex.Common.Tools;
using PrileRex.Common.Tools.Extensions.System;
using PrileRex.Common.Tools.Extensions.System.Collections.Generic;
using PrileRex.Common.Tools.ProcessingEntries;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Common.Tools.Wel;
using PrileRex.Common.Utility;
using PrileRex.Controls.Interface;
using PrileRex.Network.Extensions.PrileRex.Common.Entries;
using PrileRex.Properties;
using PrileRex.Tools.Extensions.PrileRex.Common.Entries;
using PrileRex.Tools.Extensions.PrileRex.Common.Subscription;
using Timer = System.Timers.Timer;

namespace PrileRex.Controls.Common
{
	//===================================================================================================================
	[ToolboxItem(true)]
	public class NotificationIconContextMenu : ContextMenuStrip
	{
		//===============================================================================================================

		#region fields

		//===============================================================================================================
		private const int MaxNumberOfCustomVpnsInMainMenu = 4;

		//===============================================================================================================
		private IDataService _dataSvc;
		private ISettingsService _settingsSvc;
		private IDataManagerService _dataManagerSvc;
		/// <summary>
		/// Static, unlike the other service fields, so the app-state service resolved by the first
		/// instance is shared by every instance of this menu.
		/// </summary>
		private static IAppStateService _appStateSvc;

		//===============================================================================================================
		private Timer _connLifetimeTimer;

		/// <summary>
		/// Disconnect items built by the last UpdateMenu run, each tagged with its entry's Guid.
		/// The timer handler reads these lists to rewrite the duration text, so they must be
		/// cleared and refilled together with the menu.
		/// </summary>
		private readonly List<ToolStripMenuItem> _connectedDefinedMenuItems;
		private readonly List<ToolStripMenuItem> _connectedCustomMenuItems;
		//===============================================================================================================

		#endregion

		//===============================================================================================================

		#region properties

		//===============================================================================================================
		private IDataService Data
		{
			// Resolved from the service locator on first use and cached in the field afterwards;
			// the other service properties follow the same pattern.
			get { return _dataSvc ?? (_dataSvc = VsServicesLocator.GetService<IDataService>()); }
		}

		//===============================================================================================================
		private IDataManagerService DataManager
		{
			get { return _dataManagerSvc ?? (_dataManagerSvc = VsServicesLocator.GetService<IDataManagerService>()); }
		}

		//===============================================================================================================
		private ISettingsService Settings
		{
			get { return _settingsSvc ?? (_settingsSvc = VsServicesLocator.GetService<ISettingsService>()); }
		}

		//===============================================================================================================
		private IAppStateService State
		{
			get { return _appStateSvc ?? (_appStateSvc = VsServicesLocator.GetService<IAppStateService>()); }
		}

		//===============================================================================================================
		private IMainForm ParentForm { get; set; }

		//===============================================================================================================
		private ProcessingEntries ProcEntries
		{
			// Tracks which entry ids are currently in the Connecting or Disconnecting state; the
			// entry properties below use it to show a pending operation before the connection
			// state itself changes.
			get { return DataManager.ProcessingEntries; }
		}

		//===============================================================================================================
		private VpnEntry[] DefinedConnectedEntries
		{
			get
			{
				// The HashSet keeps an entry that is both reported connected and listed as
				// connecting from appearing twice.
				var collect = new HashSet<VpnEntry>(Data.DefinedEntries.GetConnected());

				if (ProcEntries.HasConnecting)
				{
					// Entries still connecting count as connected here, so they get a disconnect
					// item before the connection completes.
					foreach (var item in Data.DefinedEntries.Where(item => ProcEntries.Contains(item.Id, ProcessingEntryType.Connecting)).ToArray())
					{
						collect.Add(item);
					}
				}

				if (ProcEntries.HasDisconnecting)
				{
					// Entries being disconnected are dropped by Id even though they still report
					// as connected.
					foreach (var itemToRemove in ProcEntries.GetEntries(ProcessingEntryType.Disconnecting))
					{
						collect.RemoveWhere(item => (item.Id == itemToRemove.Id));
					}
				}

				var selected = Data.SelectedEntry;
				// The selected defined entry and the defined entry are left out because
				// CreateDefinedEntriesItemsSelected builds a separate slot for them.
				if (selected.IsValid() && selected.IsDefinedVpn())
				{
					collect.Remove(selected);
				}

				var definedEntry = Data.DefinedEntry;
				if (definedEntry.IsValid())
				{
					collect.Remove(definedEntry);
				}

				return collect.ToArray();
			}
		}

		//===============================================================================================================
		private VpnEntry[] CustomConnectedEntries
		{
			get
			{
				// Same rules as DefinedConnectedEntries applied to custom entries, except that
				// only the selected custom entry is excluded, since it gets slot 30.
				var collect = new HashSet<VpnEntry>(Data.CustomEntries.GetConnected());

				if (ProcEntries.HasConnecting)
				{
					foreach (var item in Data.CustomEntries.Where(item => ProcEntries.Contains(item.Id, ProcessingEntryType.Connecting)).ToArray())
					{
						collect.Add(item);
					}
				}

				if (ProcEntries.HasDisconnecting)
				{
					foreach (var itemToRemove in ProcEntries.GetEntries(ProcessingEntryType.Disconnecting))
					{
						collect.RemoveWhere(item => (item.Id == itemToRemove.Id));
					}
				}

				var selected = Data.SelectedEntry;
				if (selected.IsValid() && selected.IsCustomVpn())
				{
					collect.Remove(selected);
				}

				return collect.ToArray();
			}
		}

		//===============================================================================================================
		private VpnEntry[] CustomDisconnectedEntries
		{
			get
			{
				// Mirror image of CustomConnectedEntries. Example: an entry that is connecting but
				// not yet connected passes IsNotConnected and is added here, then is removed by
				// the Connecting loop below, so it shows only among the connected items.
				var collect = new HashSet<VpnEntry>(Data.CustomEntries.Where(item => item.IsNotConnected()));

				if (ProcEntries.HasDisconnecting)
				{
					// Entries being disconnected are treated as already disconnected.
					foreach (var item in Data.CustomEntries.Where(item => ProcEntries.Contains(item.Id, ProcessingEntryType.Disconnecting)).ToArray())
					{
						collect.Add(item);
					}
				}

				if (ProcEntries.HasConnecting)
				{
					foreach (var itemToRemove in ProcEntries.GetEntries(ProcessingEntryType.Connecting))
					{
						collect.RemoveWhere(item => (item.Id == itemToRemove.Id));
					}
				}

				var selected = Data.SelectedEntry;
				// The selected custom entry is excluded because it has its own slot.
				if (selected.IsValid() && selected.IsCustomVpn())
				{
					collect.Remove(selected);
				}

				return collect.ToArray();
			}
		}
		//===============================================================================================================

		#endregion

		//===============================================================================================================

		#region construction

		//===============================================================================================================
		public NotificationIconContextMenu(IMainForm parentForm)
		{
			// The parent form is used later to open dialogs from the subscription, sign-in and
			// preferences items.
			ParentForm = parentForm;

			_connectedDefinedMenuItems = new List<ToolStripMenuItem>();
			_connectedCustomMenuItems = new List<ToolStripMenuItem>();

			// System.Timers.Timer raises Elapsed on a thread-pool thread every 1000 ms, so its
			// handler has to marshal to the UI thread. It starts at once and keeps running whether
			// or not the menu is shown.
			_connLifetimeTimer = new Timer(1000);
			_connLifetimeTimer.Elapsed += OnPerformUpdateConnectionLifetime;
			_connLifetimeTimer.Start();

			// Both begin and end work events go to one handler, which rebuilds the menu when it is
			// visible.
			DataManager.OnBeginWorkAction += OnDataManager_BeginEndWorkAction;
			DataManager.OnEndWorkAction += OnDataManager_BeginEndWorkAction;

			var vpnWatcherSvc = VsServicesLocator.GetService<IVpnWatcherService>();
			vpnWatcherSvc.OnStateChanged += OnVpnState_Changed;
		}

		//===============================================================================================================
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The timer is stopped before it is disposed and the field is cleared; a tick
				// already queued may still run its lambda afterwards.
				_connLifetimeTimer.Stop();
				using (_connLifetimeTimer)
				{
				}
				_connLifetimeTimer = null;

				// The handlers are detached so that the data-manager and watcher services stop
				// holding a reference to this menu and stop calling into it after disposal.
				DataManager.OnBeginWorkAction -= OnDataManager_BeginEndWorkAction;
				DataManager.OnEndWorkAction -= OnDataManager_BeginEndWorkAction;

				var vpnWatcherSvc = VsServicesLocator.GetService<IVpnWatcherService>();
				vpnWatcherSvc.OnStateChanged -= OnVpnState_Changed;
			}
			base.Dispose(disposing);
		}
		//===============================================================================================================

		#endregion

		//===============================================================================================================

		#region menu items

		//===============================================================================================================
		/// <summary>
		/// Updates context menu items.
		/// </summary>
		public void UpdateMenu()
		{
			// Rebuilds the whole menu from current data. Slots 11, 12, 22, 50, 60, 70 and 100 are
			// always filled by their builders, so their indexer lookups below do not throw. Slots
			// 13, 21, 30 and 31 to 35 are optional and are checked with ContainsKey.
			Items.Clear();

			// Runs before any builder, so every builder reads entries after this reset.
			Data.ResetEntries();

			var items = new Dictionary<int, ToolStripMenuItem>();

			CreateWlanItems(items);
			CreateSubscribeItems(items);
			CreateSubscribeMessageItems(items);

			// Each list is cleared before its Selected builder, because that builder can already
			// add a disconnect item to the list before the Connected builder appends the rest.
			_connectedDefinedMenuItems.Clear();
			CreateDefinedEntriesItemsSelected(items);
			CreateDefinedEntriesItemsConnected();
			CreateDefinedEntriesItemsDisconnected(items);

			_connectedCustomMenuItems.Clear();
			CreateCustomEntriesItemsSelected(items);
			CreateCustomEntriesItemsConnected();
			// The custom disconnected builder must run after the custom selected and connected
			// builders, because it counts their items to decide how many slots are left.
			CreateCustomEntriesItemsDisconnected(items);

			CreateAppPreferencesItems(items);
			CreateSystemPreferencesItems(items);
			CreateAppExitItems(items);

			Items.Add(items[11]); //Network label
			Items.Add(items[12]); //Subscription info
			Items.Add(new ToolStripSeparator());

			if (items.ContainsKey(13)) // Message
			{
				Items.Add(items[13]);
				Items.Add(new ToolStripSeparator());
			}

			if (items.ContainsKey(21)) //Defined entry
			{
				Items.Add(items[21]);
			}

			foreach (var tsMenuItem in _connectedDefinedMenuItems)
			{
				Items.Add(tsMenuItem);
			}

			// The country submenu always follows the defined-entry items and closes the defined
			// section.
			Items.Add(items[22]); //Take from servers
			Items.Add(new ToolStripSeparator());

			if (items.ContainsKey(30)) //Custom entry (selected)
			{
				Items.Add(items[30]);
			}

			foreach (var tsMenuItem in _connectedCustomMenuItems)
			{
				Items.Add(tsMenuItem);
			}

			// Slot 35 can exist without slot 31. Example: with four custom disconnect items
			// already present, no 31 to 34 slot is filled and the remaining entries go straight
			// into slot 35.
			if (items.ContainsKey(31) || items.ContainsKey(35)) //Custom entries (disconnected)
			{
				var indexes = items.Keys.Where(item => (item >= 31) && item <= 35);

				foreach (var index in indexes)
				{
					Items.Add(items[index]);
				}
			}

			// Adds a separator after the custom section when it has a selected item, a first
			// disconnected slot, or connected items.
			if (items.ContainsKey(31) || items.ContainsKey(30) || _connectedCustomMenuItems.Count > 0)
			{
				Items.Add(new ToolStripSeparator());
			}

			Items.Add(items[50]); //Utilities
			Items.Add(items[60]); //Network utilities
			Items.Add(items[70]); //Network connections utilities
			Items.Add(new ToolStripSeparator());

			Items.Add(items[100]); //Quit
		}
		//===============================================================================================================

		#endregion

		//===============================================================================================================

		#region menu lifecycle

		//===============================================================================================================
		/// <summary>
		/// Shows context menu.
		/// </summary>
		public void ShowMenu()
		{
			// Under the ar-SA UI culture the menu is laid out right to left; nothing resets this
			// for other cultures.
			if (CultureInfo.CurrentUICulture.Equals(CultureInfo.GetCultureInfo("ar-SA")))
			{
				//Arabic language
				RightToLeft = RightToLeft.Yes;
			}

			// Brings the menu's window to the foreground before showing it at the cursor, the
			// usual Win32 step for a notification-icon menu so that it closes when the user clicks
			// elsewhere.
			NativeMethods.SetForegroundWindow(new HandleRef(this, Handle));
			Show(Cursor.Position);

			// Analytics calls run after the menu is shown.
			CSharpAnalytics.AutoMeasurement.Client.TrackScreenView("ContextMenuScreen");
			Analytics.CheckAlivePing();
			Analytics.PingAllHosts();
		}
		//===============================================================================================================

		#endregion

		//===============================================================================================================

		#region create menu items routines

		//===============================================================================================================
		private void CreateWlanItems(Dictionary<int, ToolStripMenuItem> items)
		{
			// All three labels built here are disabled and act only as status text: no network, a
			// named WLAN marked secure or insecure, or no WLAN.
			if (!Data.IsNetworkAvailable)
			{
				items[11] = new ToolStripMenuItem(Strings.NetworkNa) { Enabled = false };
				return;
			}

			var network = Data.Network;
			if (network.IsValid())
			{
				if (network.Security)
				{
					items[11] = new ToolStripMenuItem(string.Format(CultureInfo.InvariantCulture, Strings.WlanLabelTpl, network.Ssid, Strings.Secure)) { Enabled = false };
				}
				else
				{
					items[11] = new ToolStripMenuItem(string.Format(CultureInfo.InvariantCulture, Strings.WlanLabelTpl, network.Ssid, Strings.Insecure)) { Enabled = false };
				}
			}
			else
			{
				items[11] = new ToolStripMenuItem(Strings.NoWlanLabel) { Enabled = false };
			}

		}

		//===============================================================================================================
		private void CreateSubscribeItems(Dictionary<int, ToolStripMenuItem> items)
		{
			// A signed-in user gets a subscription label that opens preferences with Tag 1;
			// without a session the label opens the sign-in dialog instead.
			if (Settings.HasSession)
			{
				if (Data.HasSubscribe)
				{
					items[12] = new ToolStripMenuItem(Data.GetSubscribeProduct().GetSubscribedUntilMenuLabel(), null, OnMenuItemAppPreferences_Click) { Tag = 1 };
				}
				else
				{
					items[12] = new ToolStripMenuItem(Strings.NoSubscription, null, OnMenuItemAppPreferences_Click) { Tag = 1 };
				}
			}
			else
			{
				items[12] = new ToolStripMenuItem(Strings.PleaseSignIn, null, OnMenuItemLogIn_Click);
			}
		}


		//===============================================================================================================
		private void CreateSubscribeMessageItems(Dictionary<int, ToolStripMenuItem> items)
		{
			// A message slot is added only with an active subscription and a non-null message; the
			// icon defaults to info and switches for warning or error types.
			if (Data.HasSubscribe)
			{
				var message = Data.GetSubscribeMessage();
				if (message == null)
				{
					return;
				}

				var iconInfo = Resources.ImgMessageInfo32;

				if (message.Type == MessageType.Warning)
				{
					iconInfo = Resources.ImgMessageWarning32;
				}
				else if (message.Type == MessageType.Error)
				{
					iconInfo = Resources.ImgMessageError32;
				}

				var menuItem = new ToolStripMenuItem(message.Title, iconInfo);
				// The link is stored in the Tag of the submenu item, and OnMenuItemMessage_Click
				// reads it from there.
				menuItem.DropDownItems.Add(new ToolStripMenuItem(message.Text, null, OnMenuItemMessage_Click) { Tag = message.Link });

				items[13] = menuItem;
			}
		}
		//===============================================================================================================

		//===============================================================================================================
		private void CreateDefinedEntriesItemsSelected(Dictionary<int, ToolStripMenuItem> items)
		{
			// Without a subscription slot 21 becomes a disabled placeholder, so UpdateMenu still
			// shows a first defined item.
			if (!Data.HasSubscribe)
			{
				items[21] = new ToolStripMenuItem(Strings.ConnectPrileRex) { Enabled = false };
				return;
			}

			var definedEntry = Data.DefinedEntry;
			if (definedEntry.IsNotValid())
			{
				// If there is no defined entry, a default one is requested and read again; if it
				// is still invalid, slot 21 stays empty.
				DataManager.CreateDefaultEntryIfNeeded();

				definedEntry = Data.DefinedEntry;
				if (definedEntry.IsNotValid())
				{
					return;
				}
			}

			var selected = Data.SelectedEntry;

			ToolStripMenuItem tsMenuItem = null;

			// A defined entry that is connected or still connecting gets a disconnect item. The
			// item goes both into the connected list for timer updates and into slot 21.
			if (definedEntry.IsConnected() || ProcEntries.Contains(definedEntry.Id, ProcessingEntryType.Connecting))
			{
				definedEntry.LoadConnectionStatistics();

				var icon = (Image)null;
				if (selected.IsValid() && (selected.Id == definedEntry.Id))
				{
					icon = Resources.ImgProfileDisconnect48;
				}

				// The {0:c} TimeSpan format prints the duration as hh:mm:ss, with a day part when
				// needed; for example, 3723 seconds shows as "[01:02:03]".
				tsMenuItem = new ToolStripMenuItem(string.Format(CultureInfo.InvariantCulture, Strings.DisconnectTpl, definedEntry.Name) + string.Format(" [{0:c}]", definedEntry.ConnectionDuration), icon, OnMenuItemDisconnectVpn_Click) { Tag = definedEntry.Id };
				_connectedDefinedMenuItems.Add(tsMenuItem);
			}
			else
			{
				// A connect item for the defined entry is built only when no defined entry is
				// connected; otherwise slot 21 stays empty and the connected entries appear
				// through CreateDefinedEntriesItemsConnected.
				if (!Data.DefinedEntries.HasConnected())
				{
					var icon = (Image)null;
					if (selected.IsValid() && (selected.Id == definedEntry.Id))
					{
						icon = Resources.ImgProfileConnect48;
					}

					tsMenuItem = new ToolStripMenuItem(string.Format(CultureInfo.InvariantCulture, Strings.ConnectTpl, definedEntry.Name), icon, OnMenuItemConnectVpn_Click) { Tag = definedEntry.Id };
					// Connecting is disabled without a network or while any entry is connected, so
					// the client never starts a second connection from this item.
					if (!Data.IsNetworkAvailable || Data.Entries.HasConnected())
					{
						tsMenuItem.Enabled = false;
					}
				}
			}

			if (tsMenuItem != null)
			{
				// Any pending connect or disconnect disables the item, whichever branch built it.
				if (tsMenuItem.Enabled && ProcEntries.HasProcessing)
				{
					tsMenuItem.Enabled = false;
				}

				items[21] = tsMenuItem;
			}
		}

		//===============================================================================================================
		private void CreateDefinedEntriesItemsConnected()
		{
			// Builds disconnect items for the remaining connected or connecting defined entries,
			// excluding the ones handled by slot 21.
			var entries = DefinedConnectedEntries;
			if (entries.Length == 0)
			{
				return;
			}

			var selected = Data.SelectedEntry;

			foreach (var entry in entries)
			{
				entry.LoadConnectionStatistics();

				var icon = (Image)null;
				if (selected.IsValid() && (selected.Id == entry.Id))
				{
					icon = Resources.ImgProfileDisconnect48;
				}

				var tsMenuItem = new ToolStripMenuItem(string.Format(CultureInfo.InvariantCulture, "{0} [{1:c}]", string.Format(Strings.DisconnectTpl, entry.Name), entry.ConnectionDuration), icon, OnMenuItemDisconnectVpn_Click) { Tag = entry.Id };
				if (ProcEntries.HasProcessing)
				{
					tsMenuItem.Enabled = false;
				}

				// The selected entry's item is moved to the front of the list and is the only one
				// given an icon.
				if (selected.IsValid() && (selected.Id == entry.Id))
				{
					_connectedDefinedMenuItems.Insert(0, tsMenuItem);
				}
				else
				{
					_connectedDefinedMenuItems.Add(tsMenuItem);
				}
			}
		}

		//===============================================================================================================
		private void CreateDefinedEntriesItemsDisconnected(Dictionary<int, ToolStripMenuItem> items)
		{
			// Slot 22 is always created; without a subscription it is a disabled placeholder with
			// no submenu.
			if (!Data.HasSubscribe)
			{
				items[22] = new ToolStripMenuItem(Strings.SelectCountry) { Enabled = false };
			}
			else
			{
				var definedEntry = Data.DefinedEntry;
				var optimalServer = Data.OptimalServer;

				items[22] = new ToolStripMenuItem(Strings.SelectCountry);
				// Servers are sorted by display region name, ignoring case. Each item's Tag is the
				// VpnServer itself, not an entry id, and OnMenuItemConnectVpn_Click creates the
				// entry from it.
				foreach (var server in Data.GetSubscribeServers().OrderBy(item => item.GetDisplayRegionName(), StringComparer.InvariantCultureIgnoreCase))
				{
					var tsMenuItem = new ToolStripMenuItem(server.GetDisplayRegionName(), null, OnMenuItemConnectVpn_Click) { Tag = server };

					// The check mark follows the defined entry's address when one exists; only
					// when it does not is the optimal server's region checked instead.
					if (definedEntry.IsValid())
					{
						if (string.Equals(server.Address, definedEntry.Address, StringComparison.InvariantCultureIgnoreCase))
						{
							tsMenuItem.Checked = true;
						}
					}
					else if (optimalServer != null && string.Equals(server.RegionName, optimalServer.RegionName, StringComparison.InvariantCultureIgnoreCase))
					{
						tsMenuItem.Checked = true;
					}

					// Countries cannot be chosen without a network, while a custom VPN is
					// connected, or while an operation is pending.
					if (!Data.IsNetworkAvailable || Data.CustomEntries.HasConnected() || ProcEntries.HasProcessing)
					{
						tsMenuItem.Enabled = false;
					}

					items[22].DropDownItems.Add(tsMenuItem);
				}
			}
		}

		//===============================================================================================================
		private void CreateCustomEntriesItemsSelected(Dictionary<int, ToolStripMenuItem> items)
		{
			var selected = Data.SelectedEntry;
			// Slot 30 is only for a valid selected entry that is not a defined VPN.
			if (selected.IsNotValid() || selected.IsDefinedVpn())
			{
				return;
			}

			ToolStripMenuItem tsMenuItem;

			// A connected or connecting selected entry gets a disconnect item, which also goes
			// into the connected list so the timer updates its duration.
			if (selected.IsConnected() || ProcEntries.Contains(selected.Id, ProcessingEntryType.Connecting))
			{
				selected.LoadConnectionStatistics();

				tsMenuItem = new ToolStripMenuItem(string.Format(CultureInfo.InvariantCulture, "{0} [{1:c}]", string.Format(Strings.DisconnectTpl, selected.Name), selected.ConnectionDuration), Resources.ImgProfileDisconnect48, OnMenuItemDisconnectVpn_Click) { Tag = selected.Id };
				_connectedCustomMenuItems.Add(tsMenuItem);
			}
			else
			{
				tsMenuItem = new ToolStripMenuItem(string.Format(CultureInfo.InvariantCulture, Strings.ConnectTpl, selected.Name), Resources.ImgProfileConnect48, OnMenuItemConnectVpn_Click) { Tag = selected.Id };
				// Same rule as for the defined entry: connecting is blocked without a network or
				// while any entry is connected.
				if (!Data.IsNetworkAvailable || Data.Entries.HasConnected())
				{
					tsMenuItem.Enabled = false;
				}
			}

			if (ProcEntries.HasProcessing)
			{
				tsMenuItem.Enabled = false;
			}

			items[30] = tsMenuItem;
		}

		//===============================================================================================================
		private void CreateCustomEntriesItemsConnected()
		{
			// Same as CreateDefinedEntriesItemsConnected, but for custom entries other than the
			// selected one; these items go into the custom connected list.
			var entries = CustomConnectedEntries;
			if (entries.Length == 0)
			{
				return;
			}

			var selected = Data.SelectedEntry;

			foreach (var entry in entries)
			{
				entry.LoadConnectionStatistics();

				var icon = (Image)null;
				if (selected.IsValid() && (selected.Id == entry.Id))
				{
					icon = Resources.ImgProfileDisconnect48;
				}

				var tsMenuItem = new ToolStripMenuItem(string.Format(CultureInfo.InvariantCulture, "{0} [{1:c}]", string.Format(Strings.DisconnectTpl, entry.Name), entry.ConnectionDuration), icon, OnMenuItemDisconnectVpn_Click) { Tag = entry.Id };
				if (ProcEntries.HasProcessing)
				{
					tsMenuItem.Enabled = false;
				}

				if (selected.IsValid() && (selected.Id == entry.Id))
				{
					_connectedCustomMenuItems.Insert(0, tsMenuItem);
				}
				else
				{
					_connectedCustomMenuItems.Add(tsMenuItem);
				}
			}
		}

		//===============================================================================================================
		private void CreateCustomEntriesItemsDisconnected(Dictionary<int, ToolStripMenuItem> items)
		{
			if (Data.CustomEntries.IsEmpty())
			{
				return;
			}

			var entries = CustomDisconnectedEntries;
			if (entries.Length == 0)
			{
				return;
			}

			// Entries are sorted in descending order and then pushed onto a stack, so they pop in
			// ascending name order. Example: names "b", "A", "C" are pushed as C, b, A and pop as
			// A, b, C.
			var stack = new Stack<ToolStripMenuItem>(entries.Length);
			foreach (var entry in entries.OrderByDescending(item => item.Name, StringComparer.InvariantCultureIgnoreCase))
			{
				ToolStripMenuItem tsMenuItem;

				// When connecting is not possible the item shows only the name, with no handler
				// and no Tag.
				if (!Data.IsNetworkAvailable || Data.Entries.HasConnected() || ProcEntries.HasProcessing)
				{
					tsMenuItem = new ToolStripMenuItem(entry.Name) { Enabled = false };
				}
				else
				{
					tsMenuItem = new ToolStripMenuItem(string.Format(CultureInfo.InvariantCulture, Strings.ConnectTpl, entry.Name), null, OnMenuItemConnectVpn_Click) { Tag = entry.Id };
				}

				stack.Push(tsMenuItem);
			}

			// Counts the custom items already shown in the main menu: connected ones, plus the
			// selected item in slot 30 when it is a custom entry that is not connected.
			var customEntriesItemsCount = _connectedCustomMenuItems.Count;

			if (items.ContainsKey(30))
			{
				var selected = Data.SelectedEntry;
				if (selected.IsValid() && selected.IsCustomVpn() && selected.IsNotConnected())
				{
					customEntriesItemsCount++;
				}
			}

			int i = 0;
			// Fills slots 31 upward until the custom total reaches four. Example: one connected
			// item plus a disconnected selected entry gives a count of 2, so only slots 31 and 32
			// are used.
			for (; (stack.Count > 0) && (customEntriesItemsCount + i) < MaxNumberOfCustomVpnsInMainMenu; i++)
			{
				items[31 + i] = stack.Pop();
			}

			if (stack.Count == 0)
			{
				return;
			}

			// A single leftover entry goes into slot 35 directly; two or more go into a "more
			// VPNs" submenu, still in ascending name order.
			if (stack.Count == 1)
			{
				items[35] = stack.Pop();
			}
			else
			{
				var tsMenuItem = new ToolStripMenuItem(Strings.MoreVpns);
				while (stack.Count > 0)
				{
					tsMenuItem.DropDownItems.Add(stack.Pop());
				}

				items[35] = tsMenuItem;
			}
		}

		//===============================================================================================================
		private void CreateAppPreferencesItems(Dictionary<int, ToolStripMenuItem> items)
		{
			// Tag -1 is passed to ParentForm.Show by the preferences click handler, while the
			// subscription label passes 1.
			items[50] = new ToolStripMenuItem(Strings.PrileRexPreferences, null, OnMenuItemAppPreferences_Click) { Tag = -1 };
		}
		//===============================================================================================================

		//===============================================================================================================
		private void CreateSystemPreferencesItems(Dictionary<int, ToolStripMenuItem> items)
		{
			items[60] = new ToolStripMenuItem(Strings.NetworkPreferences, Resources.ImgSysNetwork48, OnMenuItemNetworkCenter_Click);
			// The network-connections item is created hidden, but UpdateMenu still adds it to the
			// menu.
			items[70] = new ToolStripMenuItem(Strings.NetworkConnectionsPreferences, Resources.ImgSysNetworkConnections48, OnMenuItemNetworkConnectionsCenter_Click) { Visible = false };
		}

		//===============================================================================================================
		private void CreateAppExitItems(Dictionary<int, ToolStripMenuItem> items)
		{
			// Ctrl+Q is set as the shortcut key of the quit item.
			items[100] = new ToolStripMenuItem(Strings.QuitPrileRex, null, OnMenuItemExit_Click, Keys.Q | Keys.Control);
		}
		//===============================================================================================================
		#endregion

		//===============================================================================================================

		#region event handlers

		//===============================================================================================================
		private void OnDataManager_BeginEndWorkAction(object sender, WorkActionEventArgs e)
		{
			try
			{
				// The menu is rebuilt only while it is visible; a hidden menu is rebuilt by its
				// next UpdateMenu call instead.
				var action = new Action(() =>
				{
					if (Visible)
					{
						UpdateMenu();
					}
				});
				if (InvokeRequired)
				{
					// Invoke blocks the raising thread until the rebuild finishes on the UI
					// thread.
					Invoke(action);
				}
				else
				{
					action();
				}
			}
			catch (Exception ex)
			{
				// Failures are logged and not rethrown, so the data manager's event raising is not
				// interrupted.
				VsLogger.Error("OnDataManager_BeginEndWorkAction {0}", ex);
			}
		}

		//===============================================================================================================
		/// <summary>
		/// Tries to update menu with connected or disconnected vpn state.
		/// </summary>
		private void OnVpnState_Changed(object sender, VpnConnectionStateChangedArgs args)
		{
			try
			{
				var action = new Action(() =>
				{
					// Unlike the work-action handler, a state change does not rebuild while an
					// operation is pending; the end-of-work event rebuilds the menu afterwards.
					if (Visible && !ProcEntries.HasProcessing)
					{
						UpdateMenu();
					}
				});

				if (InvokeRequired)
				{
					Invoke(action);
				}
				else
				{
					action();
				}
			}
			catch (Exception ex)
			{
				VsLogger.Error("OnVpnState_Changed {0}", ex);
			}
		}

		//===============================================================================================================
		/// <summary>
		/// Updates vpn connection duration on connection item.
		/// </summary>
		private void OnPerformUpdateConnectionLifetime(object sender, ElapsedEventArgs args)
		{
			// Ticks are ignored while the machine is suspended.
			if (State.IsMachineSuspend)
			{
				return;
			}

			var action = new Action(() =>
			{
				if (!Visible)
				{
					return;
				}

				// Copies both lists so the loop reads a fixed set of items.
				var items = new List<ToolStripMenuItem>();
				items.AddRange(_connectedDefinedMenuItems);
				items.AddRange(_connectedCustomMenuItems);

				foreach (var tsItem in items)
				{
					// Disabled items are skipped, so their text keeps the duration from the last
					// rebuild. Every item in these lists has an entry Guid as its Tag, which makes
					// the cast safe.
					if (tsItem.Enabled)
					{
						var entry = Data.Entries.First(item => item.Id == (Guid)tsItem.Tag);
						entry.LoadConnectionStatistics();

						tsItem.Text = string.Format(CultureInfo.InvariantCulture, "{0} [{1:c}]", string.Format(Strings.DisconnectTpl, entry.Name), entry.ConnectionDuration);
					}
				}
			});

			if (InvokeRequired)
			{
				BeginInvoke(action); // a timer: never holds a pool thread while the UI thread waits
			}
			else
			{
				action();
			}
		}

		//===============================================================================================================
		/// <summary>
		/// Shows correspondent tab of parentForm where user can log in.
		/// </summary>
		private void OnMenuItemLogIn_Click(object sender, EventArgs args)
		{
			ParentForm.Show((int)DialogType.SignInDialog, "show-sig-in-dialog");
		}

		//===============================================================================================================
		/// <summary>
		/// Gets url (from tag), opens it in web browser.
		/// </summary>
		private void OnMenuItemMessage_Click(object sender, EventArgs args)
		{
			var tsItem = sender as ToolStripItem;
			if (tsItem == null) return;

			var url = tsItem.Tag as string;
			// Only absolute http or https URLs are opened; anything else in the Tag is ignored.
			if (!url.IsValid()) return;

			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)) return;

			// The using block disposes the returned Process object; it also accepts a null result.
			using (Process.Start(url))
			{
			}
		}

		//===============================================================================================================
		/// <summary>
		/// Establishes specified vpn (in tag).
		/// </summary>
		private void OnMenuItemConnectVpn_Click(object sender, EventArgs args)
		{
			VpnEntry entry = null;

			var tsItem = sender as ToolStripItem;
			if (tsItem == null) return;

			// The Tag is a VpnServer for country items and an entry Guid for entry items. In the
			// server case, entry stays null and the server is captured by the callback.
			var server = tsItem.Tag as VpnServer;
			if (server == null)
			{
				var entryId = (Guid)tsItem.Tag;
				entry = Data.Entries.FirstOrDefault(item => item.Id == entryId);
				if (entry.IsNotValid())
				{
					return;
				}
			}

			// The connect work runs on the thread pool, off the UI thread. Its exceptions go to
			// State.HandleException, because an unhandled exception on a pool thread would end the
			// process.
			var actionCallback = new WaitCallback((state) =>
			{
				try
				{
					Data.ResetEntries();

					// Every connected entry is disconnected first, so at most one connection is
					// started from here.
					if (Data.Entries.HasConnected())
					{
						foreach (var connected in Data.Entries.GetConnected())
						{
							DataManager.TryDisconnectEntry(connected.Id, 1000);
						}
					}

					var connectingEntry = state as VpnEntry;
					if (connectingEntry.IsNotValid())
					{
						// For a country item, a new entry is created from the server; if that
						// fails, nothing is connected.
						if (!DataManager.TryCreateEntry(server, out connectingEntry))
						{
							return;
						}
					}

					// A defined VPN becomes the default and the settings are saved before the
					// connect call.
					if (connectingEntry.IsDefinedVpn())
					{
						if (connectingEntry != null) Settings.DefineDefaultVpn(connectingEntry.Id);
						Settings.Save();
					}
					if (connectingEntry != null) DataManager.TryConnectEntry(connectingEntry.Id, false, 0, 1000);
				}
				catch (Exception ex)
				{
					State.HandleException(ex);
				}
			});

			ThreadPool.QueueUserWorkItem(actionCallback, entry);
		}

		//===============================================================================================================
		/// <summary>
		/// Disconnects connected vpn (id in tag).
		/// </summary>
		private void OnMenuItemDisconnectVpn_Click(object sender, EventArgs args)
		{
			// The Guid from the item's Tag is passed as state, and the disconnect runs on the
			// thread pool.
			var actionCallback = new WaitCallback((state) =>
			{
				try
				{
					DataManager.TryDisconnectEntry((Guid)state, 1000);
				}
				catch (Exception ex)
				{
					State.HandleException(ex);
				}
			});
			var tsItem = sender as ToolStripItem;

			if (tsItem != null) ThreadPool.QueueUserWorkItem(actionCallback, tsItem.Tag);
		}

		//===============================================================================================================
		private void OnMenuItemAppPreferences_Click(object sender, EventArgs args)
		{
			var tsItem = sender as ToolStripItem;
			// The Tag is cast to int: 1 from the subscription label and -1 from the preferences
			// item.
			if (tsItem != null) ParentForm.Show((int)tsItem.Tag, null);
		}

		//===============================================================================================================
		/// <summary>
		/// Opens default network center.
		/// </summary>
		private void OnMenuItemNetworkCenter_Click(object sender, EventArgs args)
		{
			// Opens the Windows Network and Sharing Center through the Control Panel.
			using (Process.Start("control.exe", "/name Microsoft.NetworkAndSharingCenter"))
			{
			}
		}

		//===============================================================================================================
		/// <summary>
		/// Opens default network connections.
		/// </summary>
		private void OnMenuItemNetworkConnectionsCenter_Click(object sender, EventArgs args)
		{
			// Opens the Windows Network Connections applet.
			using (Process.Start("control.exe", "ncpa.cpl"))
			{
			}
		}

		//===============================================================================================================
		/// <summary>
		/// Closes menu, quits vpn-client.
		/// </summary>
		private void OnMenuItemExit_Click(object sender, EventArgs args)
		{
			// Application.Exit closes the message loops; this menu's Dispose runs only if its
			// owner disposes it.
			Application.Exit();
		}
		//===============================================================================================================

		#endregion

		//===============================================================================================================
	}
}
