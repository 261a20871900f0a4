/*
 * A settings page that shows the account's sign-in state and subscription, and offers two ways to
 * extend it: a store companion app and a web purchase. Activate wires the button, API and
 * DataManager events, creates the store app wrapper on a worker task with a timeout, then fills
 * the labels through Initialize and applies right-to-left layout. Deactivate unwires the same
 * handlers. The account buttons either open dialogs or log out, then re-run Initialize so the
 * labels follow Settings.HasSession. A flag set by connect and disconnect work actions blocks
 * those buttons while a connection is changing.
 */
namespace PrileRex.Controls.Settings.Metro
{
  using System;
  using System.Windows.Forms;
  using CSharpAnalytics.AutoMeasurement;
  using Tools.Extensions.PrileRex.Common.Subscription;
  using System.Diagnostics;
  using System.Globalization;
  using Common.Tools.WinStore;
  using Common.Utility;
  using Controls.Dialogs.Metro;
  using Resources;
  using System.Drawing;
  using System.Threading.Tasks;
  using Common.Models;
  using Common.Models.EventsArgs;
  using System.ComponentModel;
  using CustomControls;
  using MetroFramework.Controls;
  using Tools.Extensions.System.Windows.Forms;
  using Tools.Ui;

  /// <summary>
  ///   Metro Subscription control class.
  /// </summary>
  public class MetroSubscription : MetroBaseSettings, IWorkflowControl, ILocalizeControl
  {
    /// <summary>
    ///   Some entry is connecting or disconnecting
    /// </summary>
    private bool _someEntryConnectingOrDisconnecting;

    /// <summary>
    ///   Instance of WinStoreApplicationWrapper
    /// </summary>
    IWinStoreApplicationWrapper WinStoreApp { get; set; }

    /// <summary>
    /// Is Initialize
    /// </summary>
    public bool IsInitialize { get; set; }
    #region Constructor

    /// <summary>
    ///   Constructor.
    /// </summary>
    public MetroSubscription()
    {
      InitializeComponent();

      // Runs on every construction, but returns at once unless the stored last-check time is at
      // least seven days old.
      CheckUpdate();
    }

    #endregion

    /// <summary>
    ///   Initialize
    /// </summary>
    public void Initialize()
    {
      // Cleared first and set true only at the end, so IsInitialize is true only after a full
      // pass; the early store-error return below leaves it false.
      IsInitialize = false;

      // The signed-in branch shows the account block and relabels the two buttons as
      // change-password and sign-out; the signed-out branch hides the labels and both account
      // buttons.
      if (Settings.HasSession)
      {
        SingInNameLabel_2.Visible = true;
        YouAreSignedInAsLabel_2.Visible = true;
        _ctrLabelSubscriptionDetails_2.Visible = true;
        SignInChangePassButton.Visible = true;
        SignOutSignUpButton.Visible = true;

        YouAreSignedInAsLabel_2.Text = Strings.Signed;
        SingInNameLabel_2.Text = Settings.AccLogin;
        if (Data.HasSubscribe)
        {
          // Update subscription description based on active subscription
          _ctrLabelSubscriptionDetails_2.Text = Data.GetSubscribeProduct().GetSubscribedUntilFormLabel();
        }
        else
        {
          _ctrLabelSubscriptionDetails_2.Text = Strings.NoSubscription;
        }
        SignInChangePassButton.Text = Strings.ChangePassword;
        SignOutSignUpButton.Text = Strings.SignOut;
      }
      else
      {
        SingInNameLabel_2.Visible = false;
        YouAreSignedInAsLabel_2.Visible = false;
        _ctrLabelSubscriptionDetails_2.Visible = false;
        SignInChangePassButton.Visible = false;
        SignOutSignUpButton.Visible = false;
      }

      // The store section appears only when a wrapper exists and reports it can install. A null
      // wrapper, for example when InitWinStoreApp's wait timed out before the wrapper was
      // assigned, hides the button and help label.
      if (WinStoreApp != null && WinStoreApp.CanInstall)
      {
        if (!WinStoreApp.IsAssemblyLoaded)
        {
          const string LoadWinStoreAssemblyErrorMessage = "Couldn't load reference to Windows Store applications. \r\nPlease try open \"{0}\" application later.";

          // Shows the load error in dark red in place of the help text and hides the install
          // button and the "or" label. It then returns before the Buy, "or" and two-ways texts
          // below are set.
          _ctrButtonInstallOpen.Visible = false;
          _ctrLabelSubscriptionHelp1_2.Visible = true;
          _ctrLabelSubscriptionHelp1_2.ForeColor = Color.DarkRed;
          _ctrLabelSubscriptionHelp1_2.Text = string.Format(
            CultureInfo.InvariantCulture, 
            LoadWinStoreAssemblyErrorMessage, 
            "VPN Shield Subscription");
          OrLabel_2.Visible = false;

          // Stop WinStoreApp initialization, because of error appearance
          return;
        }

        _ctrLabelSubscriptionHelp1_2.Text = Strings.InstallPrileRexSubscriptionDescription;
        // The button text switches between open and install depending on whether the store app is
        // already installed; OnButtonInstallOpen_Click calls Launch either way.
        _ctrButtonInstallOpen.Text = WinStoreApp.IsInstalled ? Strings.OpenPrileRexSubscription : Strings.InstallPrileRexSubscription;
      }
      else
      {
        _ctrButtonInstallOpen.Visible = false;
        _ctrLabelSubscriptionHelp1_2.Visible = false;
      }

      BuyButton.Text = Strings.BuySubscriptionViaPayPal;
      OrLabel_2.Text = Strings.OpenWebsiteForPayPal;
      YouHaveTwoWaysLabel_2.Text = Strings.YouHaveTwoWaysToExtend;

      IsInitialize = true;
    }

    #region Private functions

    /// <summary>
    ///   Initialize Win Store Application class
    /// </summary>
    private void InitWinStoreApp()
    {
      // && binds tighter than ||, so a wrapper is created when none exists, or rebuilt when the
      // app can be installed but its assembly failed to load; a later Activate or login therefore
      // retries a failed load.
      if (WinStoreApp == null || WinStoreApp.CanInstall && !WinStoreApp.IsAssemblyLoaded)
      {
        try
        {
          this.ToggleLoading(true);

          var winstoreInit = new Action(() => { WinStoreApp = new WinStoreApplicationWrapper(); });
          var t = Task.Factory.StartNew(winstoreInit);
          try
          {
            // Waits at most WaitToTaskTimeout. On timeout the task keeps running and may assign
            // WinStoreApp later, while the caller continues with whatever is set now.
            t.Wait(Settings.WaitToTaskTimeout);
          }
          finally
          {
            // Task.Dispose throws on a task that has not completed, so only a finished task is
            // disposed; exceptions from the wrapper's constructor reach the catch below wrapped in
            // AggregateException by Wait.
            if (t.IsCompleted)
            {
              t.Dispose();
            }
          }
        }
        catch (AggregateException ex)
        {
          State.HandleException(ex);
        }
        catch (VsException vsEx)
        {
          State.HandleException(vsEx);
        }
        finally
        {
          this.ToggleLoading(false);
        }
      }
    }

    /// <summary>
    /// Check available updates.
    /// Updates are checked only once in 7 days
    /// </summary>
    public void CheckUpdate()
    {
      // TimeSpan.Days counts whole days: a check 6 days 23 hours ago gives 6 and is skipped, while
      // one exactly 7 days ago gives 7 and runs.
      if ((DateTime.Now - Settings.LastUpdateCheck).Days >= 7)
      {
        Task.Run(() =>
        {
          // IsUpdateAvailable is a string parsed as an integer, and only the value 1 shows the
          // dialog. Invoke runs ShowDialog on the control's UI thread, and the using block
          // disposes the dialog after it closes.
          if (int.Parse(PrileRexApi.CheckUpdates().IsUpdateAvailable) == 1)
          {
            using (var updateFrm = new MetroUpdateDialog(PrileRexApi.CheckUpdates()))
            {
              Invoke(new MethodInvoker(() => updateFrm.ShowDialog()));
            }
          }
          // The timestamp is saved whether or not an update was offered, so the next check is
          // seven days away; it is reached only if the calls above do not throw.
          Settings.LastUpdateCheck = DateTime.Now;
          Settings.Save();
        });
      }
    }


    #endregion

    #region Localization

    /// <summary>
    ///   Localize
    /// </summary>
    public void Localize()
    {
      // RightToLeft only for arabic language
      if (CultureInfo.CurrentUICulture.Equals(CultureInfo.GetCultureInfo("ar-SA")))
      {
        // Only the ar-SA culture switches the layout; any other culture leaves RightToLeft as it
        // is.
        RightToLeft = RightToLeft.Yes;
      }
    }
    #endregion

    #region IWorkflowControl Members

    /// <summary>
    ///   Activate
    /// </summary>
    public void Activate()
    {
      Visible = true;

      // Connecting to events
      SignInChangePassButton.Click += SignInAccDetailsButton_Click;
      SignOutSignUpButton.Click += SignOutSignUpButton_Click;
      // Every handler added here is removed in Deactivate; calling Activate twice without
      // Deactivate would attach each handler twice.
      PrileRexApi.OnUserLogIn += Api_OnUserLogInOut;
      PrileRexApi.OnUserLogOut += Api_OnUserLogInOut;
      DataManager.OnBeginWorkAction += OnBeginWorkAction;
      DataManager.OnEndWorkAction += OnEndWorkAction;

      // Must run before Initialize, which reads WinStoreApp to decide whether the store button and
      // help label appear.
      InitWinStoreApp();

      Initialize();
      Localize();

      // Send Data to GA
      AutoMeasurement.Client.TrackScreenView("MetroSubscriptionScreen");
    }

    /// <summary>
    ///   Deactivate
    /// </summary>
    public void Deactivate()
    {
      Visible = false;

      // Disconnecting from events
      SignInChangePassButton.Click -= SignInAccDetailsButton_Click;
      // Mirrors the subscriptions in Activate, so a hidden page no longer reacts to clicks, logins
      // or work actions.
      SignOutSignUpButton.Click -= SignOutSignUpButton_Click;
      PrileRexApi.OnUserLogIn -= Api_OnUserLogInOut;
      PrileRexApi.OnUserLogOut -= Api_OnUserLogInOut;
      DataManager.OnBeginWorkAction -= OnBeginWorkAction;
      DataManager.OnEndWorkAction -= OnEndWorkAction;
    }

    /// <summary>
    ///   Do action
    /// </summary>
    /// <param name="action">Action string</param>
    public void DoAction(string action)
    {
    }
    #endregion

    /// <summary>
    ///   Save begin action
    /// </summary>
    /// <param name="sender">
    ///   Sender
    /// </param>
    /// <param name="args">
    ///   event args
    /// </param>
    private void OnBeginWorkAction(object sender, WorkActionEventArgs args)
    {
      switch (args.Type)
      {
        case WorkActionType.Connect:
        case WorkActionType.Disconnect:
          // Only Connect and Disconnect raise the flag, and only ConnectFinish and
          // DisconnectFinish clear it; other action types leave it unchanged. Both account button
          // handlers return early while it is set.
          _someEntryConnectingOrDisconnecting = true;
          break;
      }
    }

    /// <summary>
    ///   Save end action
    /// </summary>
    /// <param name="sender">
    ///   Sender
    /// </param>
    /// <param name="args">
    ///   event args
    /// </param>
    private void OnEndWorkAction(object sender, WorkActionEventArgs args)
    {
      switch (args.Type)
      {
        case WorkActionType.ConnectFinish:
        case WorkActionType.DisconnectFinish:
          _someEntryConnectingOrDisconnecting = false;
          break;
      }
    }

    /// <summary>
    ///   Handle User singOut/singIn events
    /// </summary>
    /// <param name="sender">
    ///   sender
    /// </param>
    /// <param name="e">
    ///   event arguments
    /// </param>
    private void Api_OnUserLogInOut(object sender, GenericEventArgs<string> e)
    {
      // BeginInvoke queues the refresh on the control's UI thread and returns without waiting, so
      // controls are touched only on that thread whatever thread raised the event.
      BeginInvoke(
        new Action(() =>
          {
            Initialize();

            InitWinStoreApp();

            Localize();
          }));
    }

    /// <summary>
    ///   SignOut/SignUp button click handler
    /// </summary>
    /// <param name="sender">
    ///   sender
    /// </param>
    /// <param name="e">
    ///   event arguments
    /// </param>
    private void SignOutSignUpButton_Click(object sender, EventArgs e)
    {
      // Ignored while a connect or disconnect is in progress; see OnBeginWorkAction.
      if (_someEntryConnectingOrDisconnecting)
      {
        return;
      }

      if (Settings.HasSession)
      {
        string message = null;
        var completed = false;
        try
        {
          this.ToggleLoading(true);

          // Logout writes any error text into the captured message variable through ref. The task
          // runs it off the UI thread while the UI thread waits up to WaitToServerResponseTimeout.
          var logOut = new Action(() => PrileRexApi.Logout(ref message));
          var t = Task.Factory.StartNew(logOut);
          try
          {
            completed = t.Wait(Settings.WaitToServerResponseTimeout);
          }
          catch (AggregateException ex)
          {
            State.HandleException(ex);
          }
          finally
          {
            if (t.IsCompleted)
            {
              t.Dispose();
            }
          }

          // Refreshes the labels from Settings.HasSession after the wait, whether the logout
          // finished, failed or timed out.
          Initialize();
        }
        finally
        {
          this.ToggleLoading(false);
        }

        // When exception on separate thread
        if (completed && message != null)
        {
          // Shown only when the task finished within the timeout and left a message; a message
          // written after a timeout is never displayed.
          MessageBox.Show(this, message, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
      else
      {
        using (var signUpFrm = new MetroSignUpDialog())
        {
          // The labels are refreshed only when the sign-up dialog returns OK; cancelling leaves
          // the page unchanged.
          if (signUpFrm.ShowDialog(this) == DialogResult.OK)
          {
            Initialize();
          }
        }
      }
    }

    /// <summary>
    ///   Install WinStore VPN Shield application or Open if is already installed
    /// </summary>
    /// <param name="sender">
    ///   sender
    /// </param>
    /// <param name="e">
    ///   event arguments
    /// </param>
    private void OnButtonInstallOpen_Click(object sender, EventArgs e)
    {
      // The button is visible only when Initialize found a wrapper that can install, which is the
      // state this handler relies on.
      WinStoreApp.Launch();
    }

    /// <summary>
    ///   Change password button click handler
    /// </summary>
    /// <param name="sender">
    ///   sender
    /// </param>
    /// <param name="e">
    ///   event arguments
    /// </param>
    private void SignInAccDetailsButton_Click(object sender, EventArgs e)
    {
      if (_someEntryConnectingOrDisconnecting)
      {
        return;
      }

      if (Settings.HasSession)
      {
        using (var cpFrm = new MetroChangePasswordDialog())
        {
          // The result of the change-password dialog is not used, and no labels are refreshed
          // afterwards.
          cpFrm.ShowDialog(this);
        }
      }
      else
      {
        using (var signinFrm = new MetroSignInDialog())
        {
          if (signinFrm.ShowDialog(this) == DialogResult.OK)
          {
            Initialize();
          }
        }
      }
    }

    private void BuyButton_Click(object sender, EventArgs e)
    {
      // Delegates to _goToSite, which picks the link according to the sign-in state.
      _goToSite();
    }

    /// <summary>
    /// Redirect user to website to buy subscription from PayPal, 
    /// if user logged in, use login link
    /// </summary>
    private void _goToSite()
    {
        if (Settings.HasSession)
        {
            // Signed-in users get a link fetched from the API, while others are sent to the fixed
            // account login page below. Process.Start with a URL opens it in the shell's default
            // handler.
            string url = PrileRexApi.GetLinkLogin().LinkLogin;
                Process.Start(url);
                return;
        }

        Process.Start("https://account.vendor.example/en/login");
    }
    /// <summary>
    /// Clean resources.
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      // components is disposed only on the Dispose() path, not from a finalizer; the base class
      // then releases the child controls.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    private IContainer components;
    /// <summary>
    /// Only _ctrButtonInstallOpen and BuyButton get Click handlers in InitializeComponent; the two
    /// account buttons are wired in Activate and unwired in Deactivate.
    /// </summary>
    private MetroButtonWithoutFocus _ctrButtonInstallOpen;
    private MetroButtonWithoutFocus SignOutSignUpButton;
    private MetroButtonWithoutFocus SignInChangePassButton;
    private FlowLayoutPanel flowLayoutPanel1;
    private MetroButtonWithoutFocus BuyButton;
    private FlowLayoutPanel flowLayoutPanel2;
    private FlowLayoutPanel flowLayoutPanel3;
    private MetroLabel _ctrLabelSubscriptionHelp1_2;
    private MetroLabel OrLabel_2;
    private MetroLabel YouHaveTwoWaysLabel_2;
    private MetroLabel _ctrLabelSubscriptionDetails_2;
    private MetroLabel YouAreSignedInAsLabel_2;
    private MetroLabel SingInNameLabel_2;

    /// <summary>
    /// Initialize components.
    /// </summary>
    private void InitializeComponent()
    {
        _ctrButtonInstallOpen = new CustomControls.MetroButtonWithoutFocus();
        SignOutSignUpButton = new CustomControls.MetroButtonWithoutFocus();
        SignInChangePassButton = new CustomControls.MetroButtonWithoutFocus();
        flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
        YouAreSignedInAsLabel_2 = new MetroFramework.Controls.MetroLabel();
        SingInNameLabel_2 = new MetroFramework.Controls.MetroLabel();
        BuyButton = new CustomControls.MetroButtonWithoutFocus();
        flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
        _ctrLabelSubscriptionHelp1_2 = new MetroFramework.Controls.MetroLabel();
        flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
        OrLabel_2 = new MetroFramework.Controls.MetroLabel();
        YouHaveTwoWaysLabel_2 = new MetroFramework.Controls.MetroLabel();
        _ctrLabelSubscriptionDetails_2 = new MetroFramework.Controls.MetroLabel();
        flowLayoutPanel1.SuspendLayout();
        flowLayoutPanel2.SuspendLayout();
        flowLayoutPanel3.SuspendLayout();
        SuspendLayout();
        // 
        // _ctrButtonInstallOpen
        // 
        _ctrButtonInstallOpen.Anchor = AnchorStyles.Top;
        _ctrButtonInstallOpen.FontSize = MetroFramework.MetroButtonSize.Tall;
        _ctrButtonInstallOpen.FontWeight = MetroFramework.MetroButtonWeight.Light;
        _ctrButtonInstallOpen.Location = new System.Drawing.Point(160, 318);
        _ctrButtonInstallOpen.Name = "_ctrButtonInstallOpen";
        _ctrButtonInstallOpen.Size = new System.Drawing.Size(400, 51);
        _ctrButtonInstallOpen.TabIndex = 26;
        _ctrButtonInstallOpen.TabStop = false;
        _ctrButtonInstallOpen.Text = "InstallOpen";
        _ctrButtonInstallOpen.UseSelectable = true;
        _ctrButtonInstallOpen.Click += OnButtonInstallOpen_Click;
        // 
        // SignOutSignUpButton
        // 
        SignOutSignUpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        SignOutSignUpButton.FontSize = MetroFramework.MetroButtonSize.Tall;
        SignOutSignUpButton.FontWeight = MetroFramework.MetroButtonWeight.Light;
        SignOutSignUpButton.Location = new System.Drawing.Point(522, 65);
        SignOutSignUpButton.Name = "SignOutSignUpButton";
        SignOutSignUpButton.Size = new System.Drawing.Size(160, 51);
        SignOutSignUpButton.TabIndex = 21;
        SignOutSignUpButton.TabStop = false;
        SignOutSignUpButton.Text = "SignOut/SignUp";
        SignOutSignUpButton.UseSelectable = true;
        // 
        // SignInChangePassButton
        // 
        SignInChangePassButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        SignInChangePassButton.FontSize = MetroFramework.MetroButtonSize.Tall;
        SignInChangePassButton.FontWeight = MetroFramework.MetroButtonWeight.Light;
        SignInChangePassButton.Location = new System.Drawing.Point(356, 65);
        SignInChangePassButton.Name = "SignInChangePassButton";
        SignInChangePassButton.Size = new System.Drawing.Size(160, 51);
        SignInChangePassButton.TabIndex = 20;
        SignInChangePassButton.TabStop = false;
        SignInChangePassButton.Text = "SingIn/ChangePass";
        SignInChangePassButton.UseSelectable = true;
        // 
        // flowLayoutPanel1
        // 
        flowLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
        flowLayoutPanel1.Controls.Add(YouAreSignedInAsLabel_2);
        flowLayoutPanel1.Controls.Add(SingInNameLabel_2);
        flowLayoutPanel1.Location = new System.Drawing.Point(34, 65);
        flowLayoutPanel1.Name = "flowLayoutPanel1";
        flowLayoutPanel1.Size = new System.Drawing.Size(316, 62);
        flowLayoutPanel1.TabIndex = 33;
        // 
        // YouAreSignedInAsLabel_2
        // 
        YouAreSignedInAsLabel_2.AutoSize = true;
        YouAreSignedInAsLabel_2.FontSize = MetroFramework.MetroLabelSize.Tall;
        YouAreSignedInAsLabel_2.Location = new System.Drawing.Point(3, 0);
        YouAreSignedInAsLabel_2.Name = "YouAreSignedInAsLabel_2";
        YouAreSignedInAsLabel_2.Size = new System.Drawing.Size(103, 25);
        YouAreSignedInAsLabel_2.TabIndex = 33;
        YouAreSignedInAsLabel_2.Text = "metroLabel1";
        // 
        // SingInNameLabel_2
        // 
        SingInNameLabel_2.AutoSize = true;
        SingInNameLabel_2.FontSize = MetroFramework.MetroLabelSize.Tall;
        SingInNameLabel_2.FontWeight = MetroFramework.MetroLabelWeight.Bold;
        SingInNameLabel_2.Location = new System.Drawing.Point(112, 0);
        SingInNameLabel_2.Name = "SingInNameLabel_2";
        SingInNameLabel_2.Size = new System.Drawing.Size(118, 25);
        SingInNameLabel_2.TabIndex = 34;
        SingInNameLabel_2.Text = "metroLabel1";
        // 
        // BuyButton
        // 
        BuyButton.Anchor = AnchorStyles.Top;
        BuyButton.FontSize = MetroFramework.MetroButtonSize.Tall;
        BuyButton.FontWeight = MetroFramework.MetroButtonWeight.Light;
        BuyButton.Location = new System.Drawing.Point(160, 469);
        BuyButton.Name = "BuyButton";
        BuyButton.Size = new System.Drawing.Size(400, 51);
        BuyButton.TabIndex = 37;
        BuyButton.TabStop = false;
        BuyButton.Text = "PayPal";
        BuyButton.UseSelectable = true;
        BuyButton.Click += BuyButton_Click;
        // 
        // flowLayoutPanel2
        // 
        flowLayoutPanel2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        flowLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
        flowLayoutPanel2.Controls.Add(_ctrLabelSubscriptionHelp1_2);
        flowLayoutPanel2.Location = new System.Drawing.Point(66, 246);
        flowLayoutPanel2.Name = "flowLayoutPanel2";
        flowLayoutPanel2.Size = new System.Drawing.Size(592, 62);
        flowLayoutPanel2.TabIndex = 34;
        // 
        // _ctrLabelSubscriptionHelp1_2
        // 
        _ctrLabelSubscriptionHelp1_2.AutoSize = true;
        _ctrLabelSubscriptionHelp1_2.FontSize = MetroFramework.MetroLabelSize.Tall;
        _ctrLabelSubscriptionHelp1_2.Location = new System.Drawing.Point(3, 0);
        _ctrLabelSubscriptionHelp1_2.Name = "_ctrLabelSubscriptionHelp1_2";
        _ctrLabelSubscriptionHelp1_2.Size = new System.Drawing.Size(103, 25);
        _ctrLabelSubscriptionHelp1_2.TabIndex = 37;
        _ctrLabelSubscriptionHelp1_2.Text = "metroLabel1";
        // 
        // flowLayoutPanel3
        // 
        flowLayoutPanel3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        flowLayoutPanel3.BackColor = System.Drawing.Color.Transparent;
        flowLayoutPanel3.Controls.Add(OrLabel_2);
        flowLayoutPanel3.Location = new System.Drawing.Point(66, 397);
        flowLayoutPanel3.Name = "flowLayoutPanel3";
        flowLayoutPanel3.Size = new System.Drawing.Size(592, 62);
        flowLayoutPanel3.TabIndex = 37;
        // 
        // OrLabel_2
        // 
        OrLabel_2.AutoSize = true;
        OrLabel_2.FontSize = MetroFramework.MetroLabelSize.Tall;
        OrLabel_2.Location = new System.Drawing.Point(3, 0);
        OrLabel_2.Name = "OrLabel_2";
        OrLabel_2.Size = new System.Drawing.Size(103, 25);
        OrLabel_2.TabIndex = 39;
        OrLabel_2.Text = "metroLabel1";
        // 
        // YouHaveTwoWaysLabel_2
        // 
        YouHaveTwoWaysLabel_2.AutoSize = true;
        YouHaveTwoWaysLabel_2.FontSize = MetroFramework.MetroLabelSize.Tall;
        YouHaveTwoWaysLabel_2.Location = new System.Drawing.Point(42, 197);
        YouHaveTwoWaysLabel_2.Name = "YouHaveTwoWaysLabel_2";
        YouHaveTwoWaysLabel_2.Size = new System.Drawing.Size(103, 25);
        YouHaveTwoWaysLabel_2.TabIndex = 40;
        YouHaveTwoWaysLabel_2.Text = "metroLabel1";
        // 
        // _ctrLabelSubscriptionDetails_2
        // 
        _ctrLabelSubscriptionDetails_2.AutoSize = true;
        _ctrLabelSubscriptionDetails_2.FontSize = MetroFramework.MetroLabelSize.Tall;
        _ctrLabelSubscriptionDetails_2.Location = new System.Drawing.Point(42, 134);
        _ctrLabelSubscriptionDetails_2.Name = "_ctrLabelSubscriptionDetails_2";
        _ctrLabelSubscriptionDetails_2.Size = new System.Drawing.Size(103, 25);
        _ctrLabelSubscriptionDetails_2.TabIndex = 41;
        _ctrLabelSubscriptionDetails_2.Text = "metroLabel1";
        // 
        // MetroSubscription
        // 
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        Controls.Add(_ctrLabelSubscriptionDetails_2);
        Controls.Add(YouHaveTwoWaysLabel_2);
        Controls.Add(flowLayoutPanel3);
        Controls.Add(BuyButton);
        Controls.Add(flowLayoutPanel2);
        Controls.Add(_ctrButtonInstallOpen);
        Controls.Add(flowLayoutPanel1);
        Controls.Add(SignInChangePassButton);
        Controls.Add(SignOutSignUpButton);
        Name = "MetroSubscription";
        Size = new System.Drawing.Size(718, 608);
        flowLayoutPanel1.ResumeLayout(false);
        flowLayoutPanel1.PerformLayout();
        flowLayoutPanel2.ResumeLayout(false);
        flowLayoutPanel2.PerformLayout();
        flowLayoutPanel3.ResumeLayout(false);
        flowLayoutPanel3.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
    #endregion
  }
}
