/*
 * Settings panel that shows the account's sign-in and subscription state and lets the user sign
 * in, sign up, change password or sign out. InitUi rebuilds every label, button text and
 * visibility from Settings.HasSession and Data, and Initialize wraps it by setting IsInitialize to
 * false and then back to true. Activate subscribes to profile-reset notifications and refreshes,
 * and Deactivate unsubscribes, so the two calls must be paired. The first-column button has no
 * fixed action: the Tag that InitUi stores on it decides which dialog a click opens.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Forms;
using CSharpAnalytics;
using PrileRex.Common.Tools.Services;
using PrileRex.Common.Tools.Services.Interfaces;
using PrileRex.Controls.Dialogs.Classic;
using PrileRex.Tools.Extensions.System.Windows.Forms;
using PrileRex.Tools.Extensions.PrileRex.Common.Subscription;
using PrileRex.Tools.Ui;

namespace PrileRex.Controls.Settings.Classic
{
	public partial class SubscriptionSettings : BaseSettings, IWorkflowControl, ILocalizeControl
	{
		#region -- Fields -------------------------------------------------------

		private IServerNotificationsService _svcNotificationsService;

		#endregion


		#region -- Properties ---------------------------------------------------

		private IServerNotificationsService ServerNotification
		{
			// Resolves the service on first access and caches it in the field for later calls.
			get { return _svcNotificationsService ?? (_svcNotificationsService = VsServicesLocator.GetService<IServerNotificationsService>()); }
		}

		#endregion


		#region -- Constructors & Destructor ------------------------------------

		public SubscriptionSettings()
		{
			InitializeComponent();
			((ILocalizeControl)this).Localize();
		}

		#endregion


		#region -- Interface methods --------------------------------------------

		void ILocalizeControl.Localize()
		{
			_ctrGroup.Text = Strings.ServiceSubscription;
			_ctrButtonBuy.Text = Strings.BuySubscription;
			_ctrButtonSignUp.Text = Strings.SignUp;
			_ctrButtonSignOut.Text = Strings.SignOut;
			_ctrLabelSubscriptionDetails.Text = Strings.Na;
			_ctrLabelSignInStatus.Text = Strings.Na;
			_ctrLabelSignInUser.Text = Strings.Na;
			_ctrButtonFirst.Text = Strings.Na;
		}

		#endregion


		#region -- Interface: IWorkflowControl ----------------------------------

		/// <summary>
		/// Stays false while InitUi is rebuilding the controls and becomes true once it has
		/// finished.
		/// </summary>
		public bool IsInitialize { get; set; }

		public void Initialize()
		{
			IsInitialize = false;
			InitUi();
			IsInitialize = true;
		}

		public void Activate()
		{
			// Each Activate adds a handler, so a second Activate without a Deactivate in between
			// would make every reset refresh the panel twice.
			ServerNotification.OnResetProfile += ResetProfile;
			Initialize();
		}

		public void Deactivate()
		{
			ServerNotification.OnResetProfile -= ResetProfile;
		}

		public void DoAction(string action)
		{
			// Only this action string is handled and any other is ignored; it acts like a click,
			// so what it does depends on the button's current Tag.
			if (action == "show-sig-in-dialog")
			{
				OnButtonFirst_Click(_ctrButtonFirst, EventArgs.Empty);
			}
		}

		#endregion


		#region -- Methods ------------------------------------------------------

		private void InitUi()
		{
			if (Settings.HasSession)
			{
				// This is the default for a signed-in user and is replaced by the expiry label
				// only when Data.HasSubscribe is true.
				_ctrLabelSubscriptionDetails.Text = Strings.NoSubscription;
				if (Data.HasSubscribe)
				{
					_ctrLabelSubscriptionDetails.Text = Data.GetSubscribeProduct().GetSubscribedUntilFormLabel();
				}

				_ctrLabelSignInStatus.Text = Strings.Signed;
				_ctrLabelSignInUser.Text = Settings.AccLogin;
				_ctrButtonFirst.Text = Strings.ChangePassword;
				// 1 makes OnButtonFirst_Click open the change-password dialog, and 2 (in the
				// signed-out branch) makes it open sign-in.
				_ctrButtonFirst.Tag = 1;

				_ctrButtonSignUp.Visible = false;
				_ctrButtonSignOut.Visible = true;
			}
			else
			{
				_ctrLabelSubscriptionDetails.Text = Strings.PleaseSignIn;
				_ctrLabelSignInStatus.Text = Strings.NoSigned;
				_ctrLabelSignInUser.Text = String.Empty;
				_ctrButtonFirst.Text = Strings.SignIn;
				_ctrButtonFirst.Tag = 2;

				_ctrButtonSignUp.Visible = true;
				_ctrButtonSignOut.Visible = false;
			}

			// These settings are the same in both states: the Buy button and the second help label
			// stay hidden, and the install/open button carries the buy label.
			_ctrButtonBuy.Visible = false;
			_ctrLabelSubscriptionHelp2.Visible = false;
			_ctrButtonInstallOpen.Text = Strings.BuySubscription;
			_ctrLabelSubscriptionHelp1.Text = Strings.GotoExtendSubscription;

			AutoMeasurement.Client.TrackScreenView("SubscriptionSettingsScreen");
		}

		#endregion


		#region -- Event Handlers -----------------------------------------------

		private void ResetProfile(object sender, EventArgs e)
		{
			// BeginInvoke queues Initialize onto the control's UI thread, so the refresh touches
			// the controls there no matter which thread raised the event.
			BeginInvoke((Action) Initialize);
		}

		private void OnButtonFirst_Click(object sender, EventArgs e)
		{
			// With a boxed int, Equals compares values; a Tag that is neither 1 nor 2, such as
			// null before InitUi, makes the click do nothing.
			if (Equals(_ctrButtonFirst.Tag, 1))
			{
				using (var dlg = new ChangePasswordDialog())
					dlg.ShowDialog(FindForm());
			}
			else if (Equals(_ctrButtonFirst.Tag, 2))
			{
				using (var dlg = new SignInDialog())
					if (dlg.ShowDialog(this) == DialogResult.OK)
					{
						// The panel is rebuilt only when sign-in returns OK; after a cancel the
						// previous state stays.
						IsInitialize = false;
						InitUi();
						IsInitialize = true;
					}
			}
		}

		private void OnButtonSignUp_Click(object sender, EventArgs e)
		{
			using (var dlg = new SignUpDialog())
				if (dlg.ShowDialog(FindForm()) == DialogResult.OK)
				{
					IsInitialize = false;
					InitUi();
					IsInitialize = true;
				}
		}

		private void OnButtonSignOut_Click(object sender, EventArgs e)
		{
			string message = null;
			try
			{
				this.ToggleLoading(true);

				// Logout can fill message through ref; a non-null value is shown as an error after
				// the loading indicator is cleared.
				var task = Task.Factory.StartNew(() => TorvarelApi.Logout(ref message));
				// Waits at most the configured timeout, and Initialize then runs either way,
				// reading whatever session state is current at that moment.
				task.Wait(Settings.WaitToServerResponseTimeout);

				Initialize();
			}
			finally
			{
				// The finally block clears the loading indicator even if Wait or Initialize
				// throws.
				this.ToggleLoading(false);
			}

			if (message != null)
			{
				MessageBox.Show(this, message, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void OnButtonInstallOpen_Click(object sender, EventArgs e)
		{
			Process.Start("https://account.vendor.example/user/login");
		}

		private void OnButtonBuy_Click(object sender, EventArgs e)
		{
			// The using statement disposes the Process handle that Start returns, and it also
			// accepts a null return.
			using (Process.Start("http://www.vendor.example/"))
			{ }
		}

		#endregion
	}
}
