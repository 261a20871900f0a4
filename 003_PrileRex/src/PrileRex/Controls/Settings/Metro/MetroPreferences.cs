namespace PrileRex.Controls.Settings.Metro
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Runtime.InteropServices;
	using System.Security.Permissions;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Windows.Forms;

	using CSharpAnalytics.AutoMeasurement;

	using MetroFramework.Controls;

	using PrileRex.Common.Entries;
	using PrileRex.Common.Entries.Enums;
	using PrileRex.Common.Models;
	using PrileRex.Common.Models.EventsArgs;
	using PrileRex.Common.Tools.Extensions.System.Collections.Generic;
	using PrileRex.Common.Utility;
	using VpnShield.TaskScheduler;
	using PrileRex.Tools.Extensions.System.Windows.Forms;
	using PrileRex.Tools.Ui;

	/// <summary>
	/// Private metro preferences control implementation.
	/// </summary>
	public partial class MetroPreferences : MetroBaseSettings, IWorkflowControl, ILocalizeControl
	{
		#region Fields

		/// <summary>
		/// Set between a Connect or Disconnect begin event and the matching end event. Background
		/// tasks read it to decide whether to block on waiter.
		/// </summary>
		private bool _someEntryConnectingOrDisconnecting = false;

		/// <summary>
		/// Starts unsignaled. It is reset when a connect or disconnect begins and set when one
		/// ends, so WaitOne blocks only while such work is in flight.
		/// </summary>
		private ManualResetEvent waiter = new ManualResetEvent(false);

		/// <summary>
		/// The last started background job of each kind. A new one starts only after the previous
		/// has finished.
		/// </summary>
		private Task _changeVpnTypesTask;
		private Task _customVPNTask;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Default constructor in charge of initializing internal components.
		/// </summary>
		public MetroPreferences()
		{
			this.InitializeComponent();
			this.Localize();
		}

		#endregion

		#region  ILocalizeControl

		/// <summary>
		/// Localize the entire user interface.
		/// </summary>
		public void Localize()
		{
			this._ctrCheckBoxStartAuto.Text = Strings.LaunchPrileRexTaskDescription;
			this._ctrCheckBoxReconnectAuto.Text = Strings.ReconnectAutomatically;
			this._ctrCheckBoxConnectAuto.Text = Strings.ConnectAutomatically;
			this._ctrLabel1.Text = Strings.RecommendHelp;
			this._ctrLabel2.Text = Strings.PreferredVpnTypeLabel;
			this._ctrCheckBoxUseCustomVpn.Text = Strings.UseCustomVpnProvider;
			this._ctrAdvancedOptionsLabel.Text = Strings.Advanced;
			this._ctrGeneralOptionsLabel.Text = Strings.General;
			this._ctrCheckBoxShowCustom.Text = Strings.ShowCustomVPN;

			// Only the exact ar-SA culture switches to right-to-left. Other Arabic cultures keep
			// left-to-right.
			if (CultureInfo.CurrentUICulture.Equals(CultureInfo.GetCultureInfo("ar-SA")))
			{
				this.RightToLeft = RightToLeft.Yes;
			}
		}

		#endregion

		#region  IWorkflowControl

		/// <summary>
		/// Flag to know when control was already initialized.
		/// </summary>
		public bool IsInitialize { get; set; }

		/// <summary>
		/// Initialize the user interface.
		/// </summary>
		public void Initialize()
		{
			this.IsInitialize = false;

			// The entries are reset before the combos are filled from Data, so the lists reflect
			// the reset data.
			Data.ResetEntries();

			this.InitCustomVpns();
			this.InitStrategies();
			this.InitUi();
			this.IsInitialize = true;
		}

		/// <summary>
		/// Activate the control into the main form.
		/// </summary>
		public void Activate()
		{
			this.Visible = true;
			
			this.Initialize();
			
			// Send Google Analytics.
			Client.TrackScreenView("MetroPreferencesScreen");
			
			// These subscriptions are removed in Deactivate. Each Activate must be paired with a
			// Deactivate, or the handlers fire more than once.
			this.DataManager.OnBeginWorkAction += OnBeginWorkAction;
			this.DataManager.OnEndWorkAction += OnEndWorkAction;
		}

		/// <summary>
		/// Deactivate the control into the main form.
		/// </summary>
		public void Deactivate()
		{
			this.Visible = false;
			this.SaveAdditionalSettings();
			this.DataManager.OnBeginWorkAction -= this.OnBeginWorkAction;
			this.DataManager.OnEndWorkAction -= this.OnEndWorkAction;
		}

		/// <summary>
		/// Don't use this method.
		/// </summary>
		/// <param name="action">
		/// Don't use this parameter.
		/// </param>
		public void DoAction(string action)
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Initialize the custom VPN for the UI purposes.
		/// </summary>
		private void InitCustomVpns()
		{
			// Cleared first so a repeated Initialize does not duplicate the items. With no custom
			// entries the combo stays empty.
			this._ctrComboBoxCustomVpns.Items.Clear();

			if (Data.CustomEntries.IsNotEmpty())
			{
				var entries = Data.CustomEntries.OrderBy(item => item.Name, StringComparer.InvariantCultureIgnoreCase)
					.ToArray();

				this._ctrComboBoxCustomVpns.Items.AddRange(entries);
			}
		}

		/// <summary>
		/// Initialize the VPN strategies for the UI purposes.
		/// </summary>
		private void InitStrategies()
		{
			// The items are sorted by the enum name as text, not by numeric value.
			var items =
				Enum.GetValues(typeof(VpnStrategyUi)).Cast<VpnStrategyUi>()
					.Select(item => new PairRecord(item, item.ToString()))
					.OrderBy(item => item.Display, StringComparer.InvariantCultureIgnoreCase)
					.ToArray();

			this._ctrComboBoxVpnTypes.Items.Clear();
			this._ctrComboBoxVpnTypes.Items.AddRange(items);
		}

		/// <summary>
		/// Initialize the user interface when data control is initializing.
		/// </summary>
		private void InitUi()
		{
			this._ctrCheckBoxStartAuto.Checked = this.Settings.StartAutomatically;
			this._ctrCheckBoxConnectAuto.Checked = this.Settings.ConnectAutomatically;
			this._ctrCheckBoxReconnectAuto.Checked = this.Settings.ReconnectAutomatically;

			// Initialize has already cleared the flag. Clearing it here as well keeps the Checked
			// and SelectedItem changes below from running the handlers when InitUi is called on
			// its own.
			this.IsInitialize = false;

			try
			{
				// With no custom entries, custom VPN use is switched off and saved, whatever was
				// stored before.
				if (Data.CustomEntries.IsEmpty())
				{
					this._ctrCheckBoxUseCustomVpn.Enabled = false;
					this._ctrCheckBoxUseCustomVpn.Checked = false;
					this._ctrComboBoxCustomVpns.Enabled = false;
					this.Settings.UseCustomVpn = false;
					this.Settings.Save();
				}
				else
				{
					// The combo is enabled only when custom VPN use is already on.
					this._ctrCheckBoxUseCustomVpn.Enabled = true;
					this._ctrCheckBoxUseCustomVpn.Checked = false;
					this._ctrComboBoxCustomVpns.Enabled = false;

					if (this.Settings.UseCustomVpn)
					{
						this._ctrCheckBoxUseCustomVpn.Checked = true;
						this._ctrComboBoxCustomVpns.Enabled = true;
					}

					// Leaves no selection when the stored custom entry is not among the combo
					// items.
					this._ctrComboBoxCustomVpns.SelectedItem = Data.CustomEntry;

					if (this._ctrComboBoxCustomVpns.SelectedItem == null)
					{
						// Falls back to the first of Data.CustomEntries. This is not necessarily
						// the first name shown in the alphabetically sorted combo.
						this.Settings.DefineCustomVpn(Data.CustomEntries.First().Id);
						this._ctrComboBoxCustomVpns.SelectedItem = Data.CustomEntry;
					}
				}

				var strategy = this.Settings.DefaultVpnStrategy;
				// First throws if the stored strategy has no matching item. The finally block
				// still sets IsInitialize back to true.
				this._ctrComboBoxVpnTypes.SelectedItem =
					this._ctrComboBoxVpnTypes.Items.Cast<PairRecord>()
						.First(item => object.Equals((VpnStrategyUi)item.Value, strategy));
			}
			finally
			{
				this.IsInitialize = true;
			}
		}

		/// <summary>
		/// Save additional setting which are not store into database, just in the user settings file
		/// </summary>
		private void SaveAdditionalSettings()
		{
			// Returns without saving while the UI is being filled from the settings.
			if (!this.IsInitialize)
			{
				return;
			}

			try
			{
				this.ToggleLoading();

				Action action = () =>
				{
					this.Settings.StartAutomatically = this._ctrCheckBoxStartAuto.Checked;
					this.Settings.ReconnectAutomatically = this._ctrCheckBoxReconnectAuto.Checked;
					this.Settings.ConnectAutomatically = this._ctrCheckBoxConnectAuto.Checked;

					this.Settings.Save();
				};

				var task = Task.Factory.StartNew(action);

				try
				{
					task.Wait(this.Settings.WaitToTaskTimeout);
				}
				finally
				{
					// Task.Dispose throws on a task that is still running after a timed-out Wait,
					// so only a completed task is disposed.
					if (task.IsCompleted)
					{
						task.Dispose();
					}
				}
			}
			catch (AggregateException exc)
			{
				this.State.HandleException(exc);
			}
			catch (VsException exc)
			{
				this.State.HandleException(exc);
			}
			finally
			{
				this.ToggleLoading(false);
			}
		}

		#endregion

		#region Event Callbacks

		/// <summary>
		/// Callback when Work action is starting.
		/// </summary>
		/// <param name="sender">
		/// Event sender reference.
		/// </param>
		/// <param name="args">
		/// Arguments associated with the event.
		/// </param>
		private void OnBeginWorkAction(object sender, WorkActionEventArgs args)
		{
			switch (args.Type)
			{
				case WorkActionType.Connect:
					this._someEntryConnectingOrDisconnecting = true;
					this.waiter.Reset();
					break;
				case WorkActionType.Disconnect:
					this.waiter.Reset();
					this._someEntryConnectingOrDisconnecting = true;
					break;
			}
		}

		/// <summary>
		/// Callback when Work action is ended.
		/// </summary>
		/// <param name="sender">
		/// Event sender reference.
		/// </param>
		/// <param name="args">
		/// Arguments associated with the event.
		/// </param>
		private void OnEndWorkAction(object sender, WorkActionEventArgs args)
		{
			switch (args.Type)
			{
				case WorkActionType.Connected:
					this._someEntryConnectingOrDisconnecting = false;
					this.waiter.Set();
					break;
				case WorkActionType.Disconnected:
					this._someEntryConnectingOrDisconnecting = false;
					this.waiter.Set();
					break;
			}
		}

		/// <summary>
		/// Callback in charge of updating the status when users is starting the application automatically.
		/// </summary>
		/// <param name="sender">
		/// Event sender reference.
		/// </param>
		/// <param name="e">
		/// Arguments associated with the event.
		/// </param>
		private void OnCheckBoxStartAuto_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.IsInitialize)
			{
				return;
			}

			this.SaveAdditionalSettings();

			try
			{
				this.ToggleLoading();

				Action action = () =>
				{
					using (var task = new ApplicationLogOnTask())
					{
						if (this._ctrCheckBoxStartAuto.Checked)
						{
							task.Add();
						}
						else
						{
							task.Remove();
						}
					}
				};

				var logOnTask = Task.Factory.StartNew(action);

				try
				{
					logOnTask.Wait(this.Settings.WaitToTaskTimeout);
				}
				finally
				{
					if (logOnTask.IsCompleted)
					{
						logOnTask.Dispose();
					}
				}
			}
			catch (AggregateException exc)
			{
				this.State.HandleException(exc);
			}
			catch (VsException exc)
			{
				this.State.HandleException(exc);
			}
			finally
			{
				this.ToggleLoading(false);
			}
		}

		/// <summary>
		/// Callback in charge of updating the status when users is reconnecting the application automatically.
		/// </summary>
		/// <param name="sender">
		/// Event sender reference.
		/// </param>
		/// <param name="e">
		/// Arguments associated with the event.
		/// </param>
		private void OnCheckBoxReconnectAuto_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.IsInitialize)
			{
				return;
			}

			this.SaveAdditionalSettings();
		}

		/// <summary>
		/// Callback in charge of updating the status when users is connecting the application automatically.
		/// </summary>
		/// <param name="sender">
		/// Event sender reference.
		/// </param>
		/// <param name="e">
		/// Arguments associated with the event.
		/// </param>
		private void OnCheckBoxConnectAuto_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.IsInitialize)
			{
				return;
			}

			this.SaveAdditionalSettings();

			if (!this.Settings.ConnectAutomatically || Data.Entries.HasConnected() || Data.IsNetworkSecure)
			{
				return;
			}

			try
			{
				ToggleLoading();
				var entry = Data.SelectedEntry;

				if (entry.IsValid())
				{
					ThreadPool.QueueUserWorkItem(
						state =>
						{
							try
							{
								DataManager.TryConnectEntry((Guid)state, false, 0, 1000);
							}
							catch (VsException exc)
							{
								State.HandleException(exc);
							}
						},
						entry.Id);
				}
			}
			catch (VsException exc)
			{
				this.State.HandleException(exc);
			}
			finally
			{
				this.ToggleLoading(false);
			}
		}

		/// <summary>
		/// Callback in charge of updating the status when users is using custom VPN connection.
		/// </summary>
		/// <param name="sender">
		/// Event sender reference.
		/// </param>
		/// <param name="e">
		/// Argument(s) associated with the event.
		/// </param>
		private void OnCheckBoxCustomVpn_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.IsInitialize)
			{
				return;
			}

			// Cleared so the SelectedItem and SelectedIndex changes below do not run
			// OnComboBoxVpns_SelectedIndexChanged.
			this.IsInitialize = false;

			try
			{
				this.ToggleLoading();

				// This should always exist since control reacts only when there are items.
				var prevEntry = this._ctrComboBoxCustomVpns.SelectedItem as VpnEntry;

				// With nothing selected, UseCustomVpn stays as it was but is still saved.
				if (prevEntry != null)
				{
					// The Id is read before SelectedItem is reassigned below, so DefineCustomVpn
					// receives the entry that was selected when the box was ticked.
					Guid entryId = prevEntry.Id;
					// The combo's enabled state and the setting both follow the checkbox.
					this.Settings.UseCustomVpn = this._ctrComboBoxCustomVpns.Enabled =
						this._ctrCheckBoxUseCustomVpn.Checked;

					if (this.Settings.UseCustomVpn)
					{
						this._ctrComboBoxCustomVpns.SelectedItem = Data.CustomEntry;

						if (this._ctrComboBoxCustomVpns.SelectedItem == null)
						{
							this._ctrComboBoxCustomVpns.SelectedIndex = 0;
						}

						this.Settings.DefineCustomVpn(entryId);
					}
				}

				this.Settings.Save();

				if (Data.HasSubscribe)
				{
					var entry = Data.CustomEntry;

					// Turning custom VPN off while it is connected disconnects it, then connects
					// the defined entry.
					if (!this.Settings.UseCustomVpn && entry.IsConnected())
					{
						try
						{
							Guid customEntryId = entry.Id;
							Action action = () => { DataManager.TryDisconnectEntry(customEntryId, 1000); };

							// If Wait times out, disposing the still-running task throws
							// InvalidOperationException. That exception is mapped to the
							// VsException below.
							using (var task = Task.Factory.StartNew(action))
							{
								task.Wait(this.Settings.WaitToTaskTimeout);
							}
						}
						catch (InvalidOperationException)
						{
							// Both failures become a VsException so the outer catch reports them
							// through State.
							throw new VsException(VsErrorType.CustomVPN_ERROR_REMOVE_CUSTOM_VPN, entry.Id);
						}
						catch (AggregateException)
						{
							throw new VsException(VsErrorType.CustomVPN_ERROR_REMOVE_CUSTOM_VPN, entry.Id);
						}

						entry = Data.DefinedEntry;

						if (Data.HasSubscribe && entry.IsValid())
						{
							try
							{
								Guid entryId = entry.Id;
								Action action = () => { DataManager.TryConnectEntry(entryId, false, 0, 1000); };

								using (var task = Task.Factory.StartNew(action))
								{
									task.Wait(this.Settings.WaitToTaskTimeout);
								}
							}
							catch (InvalidOperationException)
							{
								throw new VsException(VsErrorType.CustomVPN_ERROR_ADD_CUSTOM_VPN, entry.Id);
							}
							catch (AggregateException)
							{
								throw new VsException(VsErrorType.CustomVPN_ERROR_ADD_CUSTOM_VPN, entry.Id);
							}
						}
					}
				}
			}
			catch (VsException exc)
			{
				this.State.HandleException(exc);
			}
			finally
			{
				this.IsInitialize = true;
				this.ToggleLoading(false);
			}
		}

		/// <summary>
		/// Callback in charge of updating the status when users select a different item from custom VPN list.
		/// </summary>
		/// <param name="sender">
		/// Event sender reference.
		/// </param>
		/// <param name="e">
		/// Argument(s) associated with the event.
		/// </param>
		private void OnComboBoxVpns_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!this.IsInitialize)
			{
				return;
			}

			// Selections are ignored unless custom VPN use is on.
			if (!this.Settings.UseCustomVpn)
			{
				return;
			}

			// Read before DefineCustomVpn, so this is still the entry that was in use before the
			// change.
			var prevEntry = Data.CustomEntry;
			var selected = this._ctrComboBoxCustomVpns.SelectedItem as VpnEntry;

			if (selected != null)
			{
				var entryId = selected.Id;
				this.Settings.DefineCustomVpn(entryId);
				this.Settings.Save();

				// execute logic on the background and leave
				if (this._customVPNTask == null || this._customVPNTask.IsCompleted || this._customVPNTask.IsCanceled
					|| this._customVPNTask.IsFaulted)
				{
					// While an earlier switch is running, the new choice is saved but no
					// disconnect or connect is started for it.
					this._customVPNTask = Task.Run(
						() =>
						{
							// This blocks the background thread until the in-flight connect or
							// disconnect ends.
							if (this._someEntryConnectingOrDisconnecting)
							{
								this.waiter.WaitOne();
							}

							// When the previous entry is not connected, the saved selection is the
							// only effect.
							if (prevEntry.IsConnected())
							{
								// Disconnect the previous custom VPN and connect the selected one.
								try
								{
									this.ToggleLoading();

									try
									{
										Action action = () => { this.DataManager.TryDisconnectEntry(prevEntry.Id, 1000); };

										using (var task = Task.Factory.StartNew(action))
										{
											task.Wait(this.Settings.WaitToTaskTimeout);
										}
									}
									catch (InvalidOperationException)
									{
										throw new VsException(
											VsErrorType.CustomVPN_ERROR_REMOVE_CUSTOM_VPN, 
											prevEntry.Id);
									}
									catch (AggregateException)
									{
										throw new VsException(
											VsErrorType.CustomVPN_ERROR_REMOVE_CUSTOM_VPN, 
											prevEntry.Id);
									}

									try
									{
										Action action = () => { this.DataManager.TryConnectEntry(entryId, false, 0, 1000); };

										using (var task = Task.Factory.StartNew(action))
										{
											task.Wait(this.Settings.WaitToTaskTimeout);
										}
									}
									catch (InvalidOperationException)
									{
										throw new VsException(
											VsErrorType.CustomVPN_ERROR_ADD_CUSTOM_VPN, 
											entryId);
									}
									catch (AggregateException)
									{
										throw new VsException(
											VsErrorType.CustomVPN_ERROR_ADD_CUSTOM_VPN, 
											entryId);
									}
								}
								catch (VsException exc)
								{
									this.State.HandleException(exc);
								}
								finally
								{
									this.ToggleLoading(false);
								}
							}
						});
				}
			}
		}

		/// <summary>
		/// Callback in charge of updating the status when users select a different item
		/// from connectivity types.
		/// </summary>
		/// <param name="sender">
		/// Event sender reference.
		/// </param>
		/// <param name="e">
		/// Argument(s) associated with the event.
		/// </param>
		private void OnComboBoxVpnTypes_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!this.IsInitialize)
			{
				return;
			}

			var selected = this._ctrComboBoxVpnTypes.SelectedItem as PairRecord;

			if (selected == null)
			{
				return;
			}

			// The same integer is cast to both VpnStrategy and VpnStrategyUi, so the two enums
			// must keep matching numeric values.
			int strategy = (int)selected.Value;

			try
			{
				ToggleLoading();
				Action action = () =>
					{
						if (this._someEntryConnectingOrDisconnecting)
						{
							this.waiter.WaitOne();
						}

						this.DataManager.UpdateDefaultEntriesStrategy((VpnStrategy)strategy);
						this.Settings.DefaultVpnStrategy = (VpnStrategyUi)strategy;
						this.Settings.Save();
					};

				// A change made while the previous one is still running is dropped, not queued.
				// The loading state ends once the job is started, not when it finishes.
				if (this._changeVpnTypesTask == null || this._changeVpnTypesTask.IsCompleted
					|| this._changeVpnTypesTask.IsCanceled || this._changeVpnTypesTask.IsFaulted)
				{
					this._changeVpnTypesTask = Task.Run(action);
				}
			}
			catch (VsException exc)
			{
				this.State.HandleException(exc);
			}
			finally
			{
				this.ToggleLoading(false);
			}
		}

		#endregion
	}
}
