/*
 * A support-request page that collects an assistance type, a free-text question, an optional image
 * attached as base64 text, an email and a user name, then sends them as a ticket through
 * PrileRexApi on a background task. Activate starts a 500 ms keyboard-tracking timer and fills the
 * combo box and file filter through Initialize. Deactivate stops the timer, restores the panel
 * position and empties the combo box, so each Activate should be paired with a Deactivate. While
 * the page is active, CheckKeyboard shifts metroPanel2 so the focused text box stays above the
 * on-screen keyboard. Submit is enabled by OnFieldsChanged only when the type, comment and email
 * all pass validation.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Controls;
using PrileRex.Common.Models.ApiServer;
using PrileRex.Common.Tools.Extensions.System;
using PrileRex.Common.Utility;
using PrileRex.Controls.Common;
using PrileRex.Models;
using PrileRex.Tools.Ui;

using NativeMethods = PrileRex.Common.Utility.NativeMethods;

#endregion

namespace PrileRex.Controls.Settings.Metro
{
	public class MetroSupport : MetroBaseSettings, IWorkflowControl, ILocalizeControl
	{
	    /// <summary>
	    /// Survives Deactivate: OnFieldsChanged stores the combo index here and Initialize
	    /// reapplies it after the items are re-added.
	    /// </summary>
	    private int _selectedindex;

        /// <summary>
        /// Pixels kept between the bottom of the focused field and the top of the keyboard
        /// rectangle in CheckKeyboard.
        /// </summary>
        private const int DISTANCE_BETWEEN_KEYBOARD_AND_FIELD = 6;
        private readonly VirtualkeyboardManager _keyboardManager = new VirtualkeyboardManager();
	    /// <summary>
	    /// Home Y of metroPanel2; CheckKeyboard never moves the panel below it, and Deactivate puts
	    /// the panel back there.
	    /// </summary>
	    private int _startPositionPanel2;
	    /// <summary>
	    /// Set by the Click/Enter handler and cleared in Deactivate; while null, CheckKeyboard does
	    /// nothing.
	    /// </summary>
	    private MetroTextBox focusedTextBox;
	    private System.Threading.Timer timerForKeyboard;

		private IContainer components;
		private MetroLabel _ctrQAForWinUserLabel;
		private MetroPanel metroPanel1;
		private MetroComboBox _ctrComboBoxAssistanceType;
		private MetroTextBox _ctrTextBoxComment;
		private MetroButton _ctrButtonAttachDetachFile;
		private MetroTextBox _ctrTextBoxEmail;
		private MetroTextBox _ctrTextBoxUserName;
		private MetroButton _ctrButtonSubmit;
		private MetroButton _ctrClearButton;
		private RequiredLabel _ctrLabelRequired3;
		private RequiredLabel _ctrLabelRequired2;
		private RequiredLabel _ctrLabelRequired1;
		private MetroProgressSpinner _ctrLoadingLabel;
		private OpenFileDialog _ctrOpenFileDialog;
		private MetroLink siteLink;
		private MetroPanel metroPanel2;
		private FlowLayoutPanel EmailLayoutPanel;
		private FlowLayoutPanel UserNameFlowLayout;
		private MetroLabel _ctrContactSupportLabel2;
		private MetroLabel _ctrLabel1_2;
		private MetroLabel _ctrLabel2_2;
		private MetroLabel _ctrLabel3_2;
		private MetroLabel _ctrLabelAttachedFile_2;
		private MetroLabel _ctrLabel5_2;
		private MetroLabel _ctrLabel4_2;

		public MetroSupport()
		{
			InitializeComponent();
		    // Must follow InitializeComponent, which creates metroPanel2.
		    _startPositionPanel2 = metroPanel2.Location.Y;
			Localize();
		}

		private PairRecord TicketAssistanceType { get { return _ctrComboBoxAssistanceType.SelectedItem as PairRecord; } }
		private string TicketComment { get { return _ctrTextBoxComment.Text;} }
		private string TicketScreenshot { get; set; }
		private string TicketEmail { get { return _ctrTextBoxEmail.Text;} }
		/// <summary>
		/// Yields default(DateTime) when there is no subscription.
		/// </summary>
		private DateTime SubscriptionExpirationDate
		{
			get
			{
				var expirationDate = new DateTime();
				if (Data.HasSubscribe)
				{
				    expirationDate = Data.GetSubscribeProduct().ExpirationDate;
				}
				return expirationDate;
			}
		}
		private string TicketUserName { get { return _ctrTextBoxUserName.Text; } }
		/// <summary>
		/// Index 0 is the "na" placeholder that Initialize adds first, so only indices 1 to 4 count
		/// as a choice.
		/// </summary>
		private bool IsValidAssistanceType { get { return _ctrComboBoxAssistanceType.SelectedIndex > 0;} }
		private bool IsValidComment { get { return TicketComment.IsValid();}}
		private bool IsValidEmail { get { return ValidatorHelper.IsValidEmail(TicketEmail, true);}}
        
		#region Implementation of IWorkflowControl
		public bool IsInitialize
		{
            get; set;
		}

		public void Initialize()
		{
			IsInitialize = false;
			// Items are appended, so Deactivate's Items.Clear is what keeps the list at five
			// entries across activations.
			_ctrComboBoxAssistanceType.Items.Add(new PairRecord("na", Strings.AssistanceType0));
			_ctrComboBoxAssistanceType.Items.Add(new PairRecord("installation", Strings.AssistanceType1));
			_ctrComboBoxAssistanceType.Items.Add(new PairRecord("purchasing", Strings.AssistanceType2));
			_ctrComboBoxAssistanceType.Items.Add(new PairRecord("connection", Strings.AssistanceType3));
			_ctrComboBoxAssistanceType.Items.Add(new PairRecord("other", Strings.AssistanceType4));
		    // Setting the index can raise SelectedIndexChanged, which runs OnFieldsChanged and
		    // refreshes the Submit state.
		    _ctrComboBoxAssistanceType.SelectedIndex = _selectedindex;

            _ctrTextBoxEmail.Text = Settings.AccEmail;
			_ctrTextBoxUserName.Text = Settings.AccLogin;
			// Entry 0 is an all-images pattern that grows with each encoder, followed by one entry
			// per encoder. With extensions E1 and E2 this gives [tpl(E1);E2, desc1, desc2], which
			// is then joined with "|".
			var filter = new List<string>();
			foreach (var imageEncoder in ImageCodecInfo.GetImageEncoders())
			{
				if (filter.Count == 0)
				{
					filter.Add(string.Format(CultureInfo.InvariantCulture, Strings.AttachedImageFilesTpl, imageEncoder.FilenameExtension));
				}
				else
				{
					filter[0] = string.Format(CultureInfo.InvariantCulture, "{0};{1}", filter[0], imageEncoder.FilenameExtension);
				}
				filter.Add(string.Format(CultureInfo.InvariantCulture, Strings.AttachedFilesTpl, imageEncoder.FormatDescription, imageEncoder.FilenameExtension));
			}
			_ctrOpenFileDialog.Filter = string.Join("|", filter);
			IsInitialize = true;
		}

		public void Activate()
		{
            
            // Due time 0 makes the first tick immediate. Ticks run on a thread-pool thread, which
            // is why CheckKeyboard marshals its work with BeginInvoke.
            timerForKeyboard = new System.Threading.Timer(CheckKeyboard, null, 0, 500);

            Visible = true;
			Initialize();
            CSharpAnalytics.AutoMeasurement.Client.TrackScreenView("MetroSupportScreen");
		}
        
		public void Deactivate()
		{
            if (timerForKeyboard != null)
            {
                timerForKeyboard.Dispose();
            }
            timerForKeyboard = null;
            Visible = false;
            focusedTextBox = null;
            
            // Undoes any shift CheckKeyboard applied while the keyboard was shown.
            metroPanel2.Location = new Point(metroPanel2.Location.X, _startPositionPanel2);
            timerForKeyboard = null;
            VirtualkeyboardManager.HideKeyboard();

            _ctrComboBoxAssistanceType.Items.Clear();
		}
        
		public void DoAction(string action)
		{
            
		}

		public void Localize()
		{
			_ctrLabel1_2.Text = Strings.ContactUsWhatAssistance;
			_ctrLabel2_2.Text = Strings.ContactUsWhatQuestion;
			_ctrLabel3_2.Text = Strings.ContactUsHaveFile;
			_ctrLabel4_2.Text = Strings.EmailAddressLabel;
			_ctrLabel5_2.Text = Strings.ContactUsWhatUserName;

			_ctrLabelAttachedFile_2.Text = Strings.NoFileAttached;
			_ctrButtonAttachDetachFile.Text = Strings.AttachFile;
			_ctrButtonSubmit.Text = Strings.Submit;
            
            _ctrContactSupportLabel2.Text = Strings.ContactOurSupportTeam;
            _ctrQAForWinUserLabel.Text = Strings.question_and_answers_label;

            // Only sets right-to-left for ar-SA; it is never reset to No here.
            if (CultureInfo.CurrentUICulture.Equals(CultureInfo.GetCultureInfo("ar-SA")))
            {
                RightToLeft = RightToLeft.Yes;
            }

		}
		#endregion Implementation of IWorkflowControl

        /// <summary>
        /// Wired to Click and Enter of the user name, email and comment boxes, which makes that box
        /// the one CheckKeyboard keeps visible.
        /// </summary>
        private void _ctrTextBoxUserName_GotFocus(object sender, EventArgs e)
        {
            focusedTextBox = sender as MetroTextBox;
           VirtualkeyboardManager.ShowKeyboard();
        }

        private void CheckKeyboard(object obj)
        {
            // The body runs on the UI thread, because it reads and moves controls.
            BeginInvoke(new Action(() =>
            {
                if (focusedTextBox == null)
                    return;

                var rect = VirtualkeyboardManager.GetTabTipRect();
                // Tracking continues only when the keyboard rectangle starts at screen x = 0.
                if (rect.Left != 0)
                {
                    return;
                }
                // Samples three screen pixels at x = 0 from the rectangle's top downward. If any
                // is not black, the panel returns to its home Y.
                for (int i = 0; i < 3; i++)
                {
                    var pixel = Pixels.GetPixelColor(0, rect.Top + i);
                    var pixelInt = pixel.ToArgb();
                    if (!pixelInt.Equals(Color.Black.ToArgb()))
                    {
                        metroPanel2.Location = new Point(metroPanel2.Location.X, _startPositionPanel2);
                        return;
                    }
                }
                // Example: field bottom on screen 694 + 6 = 700 and keyboard top 650 give panelY =
                // Y - 50. The panel rises 50 px.
                var fieldBottom = focusedTextBox.PointToScreen(Point.Empty).Y + focusedTextBox.Height + DISTANCE_BETWEEN_KEYBOARD_AND_FIELD;
                var keyboardTop = rect.Top;
                var panelY = metroPanel2.Location.Y - ( fieldBottom - keyboardTop);
                if (fieldBottom > keyboardTop)
                {
                    metroPanel2.Location = new Point(metroPanel2.Location.X, panelY);
                    return;
                }
                // When the field is already clear, panelY is at or below the current Y. The panel
                // moves down toward home only while it stays above _startPositionPanel2. Example:
                // home 102, current 52, gap 20 gives 72.
                if (panelY < _startPositionPanel2)
                {
                    metroPanel2.Location = new Point(metroPanel2.Location.X, panelY);
                }

                
            }
           ));
        }

        private void OnFieldsChanged(object sender, EventArgs e)
		{
            _selectedindex = _ctrComboBoxAssistanceType.SelectedIndex;
			// The user name takes no part in validation.
			_ctrButtonSubmit.Enabled = IsValidAssistanceType && IsValidComment && IsValidEmail;
		}

		private void OnButtonAttachDetachFile_Click(object sender, EventArgs e)
		{
			// Toggles the attachment: a stored image is detached, otherwise the user picks a file.
			if (TicketScreenshot.IsValid())
			{
				TicketScreenshot = null;
				_ctrButtonAttachDetachFile.Text = Strings.AttachFile;
				_ctrLabelAttachedFile_2.Text = Strings.NoFileAttached;
			}
			else
			{
				string fileName = null;
				if (_ctrOpenFileDialog.ShowDialog(this) == DialogResult.OK)
				{
					fileName = _ctrOpenFileDialog.FileName;
				}
				// Cancelling the dialog leaves fileName null, so nothing changes.
				if (!fileName.IsValid())
				{
					return;
				}

				byte[] byteArray;
				try
				{
					using (var f = new FileStream(fileName, FileMode.Open, FileAccess.Read))
					{
						// The whole file is read into one array sized to its length.
						byteArray = new byte[f.Length];
						f.Read(byteArray, 0, byteArray.Length);
					}
				}
				catch (IOException)
				{
					// A read failure leaves the previous state untouched, with no message shown.
					return;
				}
				catch (UnauthorizedAccessException)
				{
					return;
				}
				TicketScreenshot = Convert.ToBase64String(byteArray);
				_ctrButtonAttachDetachFile.Text = Strings.DetachFile;
				// SafeFileName is the name without its directory.
				_ctrLabelAttachedFile_2.Text = string.Format(CultureInfo.InvariantCulture, Strings.FileAttached, _ctrOpenFileDialog.SafeFileName);
			}
		}

		private async void OnButtonSubmit_Click(object sender, EventArgs e)
		{
			// Filled by ReportTicket through the ref parameter captured in the lambda, and read
			// only after the await.
			Error error = null;
			var completed = false;
			try
			{
                // show progress
				BeginInvoke((Action) (() =>
				                              {
					                              _ctrLoadingLabel.Visible = true;
					                              _ctrButtonSubmit.Enabled = false;
				                              }
					));
				// Casts the array elements by position, so their order must match the array built
				// for StartNew.
				Action<object> act = (state) =>
				             {
				                 var ticketParam = state as object[];
				                 if (ticketParam != null)
				                     PrileRexApi.ReportTicket((string) ticketParam[0],
				                                               (string) ticketParam[1],
				                                               (DateTime) ticketParam[2],
				                                               (string) ticketParam[3],
				                                               (string) ticketParam[4],
				                                               (string) ticketParam[5],
				                                               (bool) ticketParam[6],
				                                               ref error);
				             };
				// All values are read on the UI thread before the task starts.
				// TicketAssistanceType needs a selected item, which the enabled Submit button
				// implies.
				var t = Task.Factory.StartNew(act,
				                              new object[]
					                              {
						                              TicketUserName, TicketEmail, SubscriptionExpirationDate, TicketAssistanceType.Value.ToString(),
						                              TicketComment, TicketScreenshot, true
					                              });
				// True only if the task finished, without faulting, within the 300-second window.
				// On timeout the task is left running.
				completed = await Task.WhenAny(t, Task.Delay(TimeSpan.FromSeconds(300))) == t && !t.IsFaulted;
				// A task is disposed only once it has completed.
				if (t.IsCompleted)
				{
					t.Dispose();
				}
			}
			finally
			{
                // hide progress
				BeginInvoke((Action)(() =>
										  {
											  _ctrLoadingLabel.Visible = false;
											  _ctrButtonSubmit.Enabled = true;
										  }
					));
			}
			// A success needs both a completed task and no error from ReportTicket.
			if (completed && error == null)
			{
				MetroMessageBox.Show(ParentForm, Strings.ReportTicketSuccessMessage, Strings.ReportTicketSuccessTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				// Posted, so the form is cleared after the message box closes.
				BeginInvoke((Action)(() =>
				{
					_ctrClearButton_Click(this, null);
				}));
				
			}
			else
			{
				MetroMessageBox.Show(ParentForm, Strings.ReportTicketFailMessage, Strings.ReportTicketFailTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		[Description("Text displayed in the Comment textbox"), Category("Data")]
		public string Message
		{
			// Write-only; setting it raises TextChanged and so reruns validation.
			set { _ctrTextBoxComment.Text = value; }
		}


		[Description("Choose combobox item _ctrComboBoxAssistanceType"), Category("Data")]
		public string ComboboxItem
		{
			// FindString does a prefix match and returns -1 when nothing matches, which leaves the
			// combo box with no selection.
			set { _ctrComboBoxAssistanceType.SelectedIndex = _ctrComboBoxAssistanceType.FindString(value); }
		}

        /// <summary>
        /// Resets the combo box to the placeholder, which through OnFieldsChanged disables Submit.
        /// The user name box is not cleared.
        /// </summary>
        private void _ctrClearButton_Click(object sender, EventArgs e)
        {
            _ctrComboBoxAssistanceType.SelectedIndex = 0;
            _ctrTextBoxComment.Text = "";
            _ctrTextBoxEmail.Text = "";
            TicketScreenshot = null;
            _ctrButtonAttachDetachFile.Text = Strings.AttachFile;
            _ctrLabelAttachedFile_2.Text = Strings.NoFileAttached;
        }

        private void siteLink_Click(object sender, EventArgs e)
        {
            Process.Start("http://support.example");
        }

		/// <summary>
		/// Also releases the keyboard timer in case Deactivate was never called.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && timerForKeyboard != null)
			{
				timerForKeyboard.Dispose();
			}
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// metroPanel2 holds metroPanel1, which holds the form fields. Email, comment and combo box
		/// changes feed OnFieldsChanged.
		/// </summary>
		private void InitializeComponent()
		{
			_ctrQAForWinUserLabel = new MetroLabel();
			metroPanel1 = new MetroPanel();
			_ctrLabelAttachedFile_2 = new MetroLabel();
			_ctrLabel3_2 = new MetroLabel();
			_ctrLabel2_2 = new MetroLabel();
			_ctrLabel1_2 = new MetroLabel();
			_ctrContactSupportLabel2 = new MetroLabel();
			UserNameFlowLayout = new FlowLayoutPanel();
			_ctrLabel5_2 = new MetroLabel();
			_ctrTextBoxUserName = new MetroTextBox();
			EmailLayoutPanel = new FlowLayoutPanel();
			_ctrLabel4_2 = new MetroLabel();
			_ctrTextBoxEmail = new MetroTextBox();
			_ctrLoadingLabel = new MetroProgressSpinner();
			_ctrLabelRequired3 = new RequiredLabel();
			_ctrLabelRequired2 = new RequiredLabel();
			_ctrLabelRequired1 = new RequiredLabel();
			_ctrButtonSubmit = new MetroButton();
			_ctrClearButton = new MetroButton();
			_ctrButtonAttachDetachFile = new MetroButton();
			_ctrTextBoxComment = new MetroTextBox();
			_ctrComboBoxAssistanceType = new MetroComboBox();
			_ctrOpenFileDialog = new OpenFileDialog();
			siteLink = new MetroLink();
			metroPanel2 = new MetroPanel();
			metroPanel1.SuspendLayout();
			UserNameFlowLayout.SuspendLayout();
			EmailLayoutPanel.SuspendLayout();
			metroPanel2.SuspendLayout();
			SuspendLayout();
			// 
			// _ctrQAForWinUserLabel
			// 
			_ctrQAForWinUserLabel.Anchor = AnchorStyles.Top;
			_ctrQAForWinUserLabel.AutoSize = true;
			_ctrQAForWinUserLabel.FontSize = MetroLabelSize.Tall;
			_ctrQAForWinUserLabel.Location = new Point(125, 62);
			_ctrQAForWinUserLabel.Name = "_ctrQAForWinUserLabel";
			_ctrQAForWinUserLabel.Size = new Size(191, 25);
			_ctrQAForWinUserLabel.TabIndex = 0;
			_ctrQAForWinUserLabel.Text = "Questions and answers:";
			// 
			// metroPanel1
			// 
			metroPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			metroPanel1.BackColor = Color.Transparent;
			metroPanel1.Controls.Add(_ctrLabelAttachedFile_2);
			metroPanel1.Controls.Add(_ctrLabel3_2);
			metroPanel1.Controls.Add(_ctrLabel2_2);
			metroPanel1.Controls.Add(_ctrLabel1_2);
			metroPanel1.Controls.Add(_ctrContactSupportLabel2);
			metroPanel1.Controls.Add(UserNameFlowLayout);
			metroPanel1.Controls.Add(EmailLayoutPanel);
			metroPanel1.Controls.Add(_ctrLoadingLabel);
			metroPanel1.Controls.Add(_ctrLabelRequired3);
			metroPanel1.Controls.Add(_ctrLabelRequired2);
			metroPanel1.Controls.Add(_ctrLabelRequired1);
			metroPanel1.Controls.Add(_ctrButtonSubmit);
			metroPanel1.Controls.Add(_ctrClearButton);
			metroPanel1.Controls.Add(_ctrButtonAttachDetachFile);
			metroPanel1.Controls.Add(_ctrTextBoxComment);
			metroPanel1.Controls.Add(_ctrComboBoxAssistanceType);
			metroPanel1.HorizontalScrollbarBarColor = true;
			metroPanel1.HorizontalScrollbarHighlightOnWheel = false;
			metroPanel1.HorizontalScrollbarSize = 10;
			metroPanel1.Location = new Point(3, 3);
			metroPanel1.Name = "metroPanel1";
			metroPanel1.Size = new Size(699, 482);
			metroPanel1.TabIndex = 2;
			metroPanel1.VerticalScrollbarBarColor = true;
			metroPanel1.VerticalScrollbarHighlightOnWheel = false;
			metroPanel1.VerticalScrollbarSize = 10;
			// 
			// _ctrLabelAttachedFile_2
			// 
			_ctrLabelAttachedFile_2.AutoSize = true;
			_ctrLabelAttachedFile_2.FontSize = MetroLabelSize.Tall;
			_ctrLabelAttachedFile_2.Location = new Point(313, 277);
			_ctrLabelAttachedFile_2.Name = "_ctrLabelAttachedFile_2";
			_ctrLabelAttachedFile_2.Size = new Size(103, 25);
			_ctrLabelAttachedFile_2.TabIndex = 53;
			_ctrLabelAttachedFile_2.Text = "metroLabel1";
			// 
			// _ctrLabel3_2
			// 
			_ctrLabel3_2.AutoSize = true;
			_ctrLabel3_2.FontSize = MetroLabelSize.Tall;
			_ctrLabel3_2.Location = new Point(29, 235);
			_ctrLabel3_2.Name = "_ctrLabel3_2";
			_ctrLabel3_2.Size = new Size(103, 25);
			_ctrLabel3_2.TabIndex = 52;
			_ctrLabel3_2.Text = "metroLabel1";
			// 
			// _ctrLabel2_2
			// 
			_ctrLabel2_2.AutoSize = true;
			_ctrLabel2_2.FontSize = MetroLabelSize.Tall;
			_ctrLabel2_2.Location = new Point(34, 115);
			_ctrLabel2_2.Name = "_ctrLabel2_2";
			_ctrLabel2_2.Size = new Size(103, 25);
			_ctrLabel2_2.TabIndex = 51;
			_ctrLabel2_2.Text = "metroLabel1";
			// 
			// _ctrLabel1_2
			// 
			_ctrLabel1_2.AutoSize = true;
			_ctrLabel1_2.FontSize = MetroLabelSize.Tall;
			_ctrLabel1_2.Location = new Point(32, 48);
			_ctrLabel1_2.Name = "_ctrLabel1_2";
			_ctrLabel1_2.Size = new Size(103, 25);
			_ctrLabel1_2.TabIndex = 50;
			_ctrLabel1_2.Text = "metroLabel1";
			// 
			// _ctrContactSupportLabel2
			// 
			_ctrContactSupportLabel2.AutoSize = true;
			_ctrContactSupportLabel2.FontSize = MetroLabelSize.Tall;
			_ctrContactSupportLabel2.FontWeight = MetroLabelWeight.Bold;
			_ctrContactSupportLabel2.Location = new Point(29, 11);
			_ctrContactSupportLabel2.Name = "_ctrContactSupportLabel2";
			_ctrContactSupportLabel2.Size = new Size(118, 25);
			_ctrContactSupportLabel2.TabIndex = 49;
			_ctrContactSupportLabel2.Text = "metroLabel1";
			// 
			// UserNameFlowLayout
			// 
			UserNameFlowLayout.Controls.Add(_ctrLabel5_2);
			UserNameFlowLayout.Controls.Add(_ctrTextBoxUserName);
			UserNameFlowLayout.Location = new Point(29, 377);
			UserNameFlowLayout.Name = "UserNameFlowLayout";
			UserNameFlowLayout.Size = new Size(631, 42);
			UserNameFlowLayout.TabIndex = 48;
			UserNameFlowLayout.WrapContents = false;
			// 
			// _ctrLabel5_2
			// 
			_ctrLabel5_2.AutoSize = true;
			_ctrLabel5_2.FontSize = MetroLabelSize.Tall;
			_ctrLabel5_2.Location = new Point(3, 0);
			_ctrLabel5_2.Name = "_ctrLabel5_2";
			_ctrLabel5_2.Size = new Size(103, 25);
			_ctrLabel5_2.TabIndex = 45;
			_ctrLabel5_2.Text = "metroLabel1";
			// 
			// _ctrTextBoxUserName
			// 
			_ctrTextBoxUserName.FontSize = MetroTextBoxSize.Tall;
			_ctrTextBoxUserName.FontWeight = MetroTextBoxWeight.Light;
			_ctrTextBoxUserName.Lines = new string[0];
			_ctrTextBoxUserName.Location = new Point(112, 3);
			_ctrTextBoxUserName.MaxLength = 15;
			_ctrTextBoxUserName.Name = "_ctrTextBoxUserName";
			_ctrTextBoxUserName.PasswordChar = '\0';
			_ctrTextBoxUserName.ScrollBars = ScrollBars.None;
			_ctrTextBoxUserName.SelectedText = "";
			_ctrTextBoxUserName.Size = new Size(185, 33);
			_ctrTextBoxUserName.TabIndex = 16;
			_ctrTextBoxUserName.UseSelectable = true;
			_ctrTextBoxUserName.Click += _ctrTextBoxUserName_GotFocus;
			_ctrTextBoxUserName.Enter += _ctrTextBoxUserName_GotFocus;
			// 
			// EmailLayoutPanel
			// 
			EmailLayoutPanel.Controls.Add(_ctrLabel4_2);
			EmailLayoutPanel.Controls.Add(_ctrTextBoxEmail);
			EmailLayoutPanel.Location = new Point(29, 329);
			EmailLayoutPanel.Name = "EmailLayoutPanel";
			EmailLayoutPanel.Size = new Size(631, 42);
			EmailLayoutPanel.TabIndex = 47;
			EmailLayoutPanel.WrapContents = false;
			// 
			// _ctrLabel4_2
			// 
			_ctrLabel4_2.AutoSize = true;
			_ctrLabel4_2.FontSize = MetroLabelSize.Tall;
			_ctrLabel4_2.Location = new Point(3, 0);
			_ctrLabel4_2.Name = "_ctrLabel4_2";
			_ctrLabel4_2.Size = new Size(104, 25);
			_ctrLabel4_2.TabIndex = 44;
			_ctrLabel4_2.Text = "_ctrLabel4_2";
			// 
			// _ctrTextBoxEmail
			// 
			_ctrTextBoxEmail.FontSize = MetroTextBoxSize.Tall;
			_ctrTextBoxEmail.FontWeight = MetroTextBoxWeight.Light;
			_ctrTextBoxEmail.Lines = new string[0];
			_ctrTextBoxEmail.Location = new Point(113, 3);
			_ctrTextBoxEmail.MaxLength = 40;
			_ctrTextBoxEmail.Name = "_ctrTextBoxEmail";
			_ctrTextBoxEmail.PasswordChar = '\0';
			_ctrTextBoxEmail.ScrollBars = ScrollBars.None;
			_ctrTextBoxEmail.SelectedText = "";
			_ctrTextBoxEmail.Size = new Size(497, 33);
			_ctrTextBoxEmail.TabIndex = 13;
			_ctrTextBoxEmail.UseSelectable = true;
			_ctrTextBoxEmail.TextChanged += OnFieldsChanged;
			_ctrTextBoxEmail.Click += _ctrTextBoxUserName_GotFocus;
			_ctrTextBoxEmail.Enter += _ctrTextBoxUserName_GotFocus;
			// 
			// _ctrLoadingLabel
			// 
			_ctrLoadingLabel.Location = new Point(312, 428);
			_ctrLoadingLabel.Maximum = 100;
			_ctrLoadingLabel.Name = "_ctrLoadingLabel";
			_ctrLoadingLabel.Size = new Size(43, 43);
			_ctrLoadingLabel.TabIndex = 45;
			_ctrLoadingLabel.UseSelectable = true;
			_ctrLoadingLabel.Value = 70;
			_ctrLoadingLabel.Visible = false;
			// 
			// _ctrLabelRequired3
			// 
			_ctrLabelRequired3.Location = new Point(666, 329);
			_ctrLabelRequired3.Margin = new Padding(0);
			_ctrLabelRequired3.Name = "_ctrLabelRequired3";
			_ctrLabelRequired3.Size = new Size(18, 24);
			_ctrLabelRequired3.TabIndex = 40;
			_ctrLabelRequired3.TabStop = false;
			_ctrLabelRequired3.ToolTipIcon = ToolTipIcon.None;
			// 
			// _ctrLabelRequired2
			// 
			_ctrLabelRequired2.Location = new Point(666, 143);
			_ctrLabelRequired2.Margin = new Padding(0);
			_ctrLabelRequired2.Name = "_ctrLabelRequired2";
			_ctrLabelRequired2.Size = new Size(18, 24);
			_ctrLabelRequired2.TabIndex = 39;
			_ctrLabelRequired2.TabStop = false;
			_ctrLabelRequired2.ToolTipIcon = ToolTipIcon.None;
			// 
			// _ctrLabelRequired1
			// 
			_ctrLabelRequired1.Location = new Point(666, 76);
			_ctrLabelRequired1.Margin = new Padding(0);
			_ctrLabelRequired1.Name = "_ctrLabelRequired1";
			_ctrLabelRequired1.Size = new Size(18, 24);
			_ctrLabelRequired1.TabIndex = 38;
			_ctrLabelRequired1.TabStop = false;
			_ctrLabelRequired1.ToolTipIcon = ToolTipIcon.None;
			// 
			// _ctrButtonSubmit
			// 
			_ctrButtonSubmit.FontSize = MetroButtonSize.Tall;
			_ctrButtonSubmit.FontWeight = MetroButtonWeight.Light;
			_ctrButtonSubmit.Location = new Point(479, 428);
			_ctrButtonSubmit.Name = "_ctrButtonSubmit";
			_ctrButtonSubmit.Size = new Size(181, 43);
			_ctrButtonSubmit.TabIndex = 18;
			_ctrButtonSubmit.Text = "Submit";
			_ctrButtonSubmit.UseSelectable = true;
			_ctrButtonSubmit.Click += OnButtonSubmit_Click;
			// 
			// _ctrClearButton
			// 
			_ctrClearButton.FontSize = MetroButtonSize.Tall;
			_ctrClearButton.FontWeight = MetroButtonWeight.Light;
			_ctrClearButton.Location = new Point(361, 428);
			_ctrClearButton.Name = "_ctrClearButton";
			_ctrClearButton.Size = new Size(112, 43);
			_ctrClearButton.TabIndex = 19;
			_ctrClearButton.Text = "Clear";
			_ctrClearButton.UseSelectable = true;
			_ctrClearButton.Click += _ctrClearButton_Click;
			// 
			// _ctrButtonAttachDetachFile
			// 
			_ctrButtonAttachDetachFile.FontSize = MetroButtonSize.Tall;
			_ctrButtonAttachDetachFile.FontWeight = MetroButtonWeight.Light;
			_ctrButtonAttachDetachFile.Location = new Point(32, 268);
			_ctrButtonAttachDetachFile.Name = "_ctrButtonAttachDetachFile";
			_ctrButtonAttachDetachFile.Size = new Size(265, 43);
			_ctrButtonAttachDetachFile.TabIndex = 11;
			_ctrButtonAttachDetachFile.Text = "Attach File";
			_ctrButtonAttachDetachFile.UseSelectable = true;
			_ctrButtonAttachDetachFile.Click += OnButtonAttachDetachFile_Click;
			// 
			// _ctrTextBoxComment
			// 
			_ctrTextBoxComment.BackColor = Color.White;
			_ctrTextBoxComment.FontSize = MetroTextBoxSize.Tall;
			_ctrTextBoxComment.FontWeight = MetroTextBoxWeight.Light;
			_ctrTextBoxComment.Lines = new string[0];
			_ctrTextBoxComment.Location = new Point(32, 143);
			_ctrTextBoxComment.MaxLength = 32767;
			_ctrTextBoxComment.Multiline = true;
			_ctrTextBoxComment.Name = "_ctrTextBoxComment";
			_ctrTextBoxComment.PasswordChar = '\0';
			_ctrTextBoxComment.ScrollBars = ScrollBars.None;
			_ctrTextBoxComment.SelectedText = "";
			_ctrTextBoxComment.Size = new Size(628, 78);
			_ctrTextBoxComment.TabIndex = 6;
			_ctrTextBoxComment.UseSelectable = true;
			_ctrTextBoxComment.TextChanged += OnFieldsChanged;
			_ctrTextBoxComment.Click += _ctrTextBoxUserName_GotFocus;
			_ctrTextBoxComment.Enter += _ctrTextBoxUserName_GotFocus;
			// 
			// _ctrComboBoxAssistanceType
			// 
			_ctrComboBoxAssistanceType.DisplayMember = "Display";
			_ctrComboBoxAssistanceType.FormattingEnabled = true;
			_ctrComboBoxAssistanceType.ItemHeight = 23;
			_ctrComboBoxAssistanceType.Location = new Point(32, 76);
			_ctrComboBoxAssistanceType.Name = "_ctrComboBoxAssistanceType";
			_ctrComboBoxAssistanceType.Size = new Size(628, 29);
			_ctrComboBoxAssistanceType.TabIndex = 4;
			_ctrComboBoxAssistanceType.UseSelectable = true;
			_ctrComboBoxAssistanceType.ValueMember = "Value";
			_ctrComboBoxAssistanceType.SelectedIndexChanged += OnFieldsChanged;
			// 
			// siteLink
			// 
			siteLink.Anchor = AnchorStyles.Top;
			siteLink.FontSize = MetroLinkSize.Tall;
			siteLink.ForeColor = Color.RoyalBlue;
			siteLink.Location = new Point(311, 62);
			siteLink.Name = "siteLink";
			siteLink.Size = new Size(301, 25);
			siteLink.TabIndex = 3;
			siteLink.Text = "http://support.example";
			siteLink.TextAlign = ContentAlignment.MiddleLeft;
			siteLink.UseCustomForeColor = true;
			siteLink.UseSelectable = true;
			siteLink.Click += siteLink_Click;
			// 
			// metroPanel2
			// 
			metroPanel2.Anchor = AnchorStyles.Top;
			metroPanel2.BackColor = Color.Silver;
			metroPanel2.BackgroundImage = PrileRex.Properties.Resources.emptyLogo;
			metroPanel2.BackgroundImageLayout = ImageLayout.Center;
			metroPanel2.Controls.Add(metroPanel1);
			metroPanel2.HorizontalScrollbarBarColor = true;
			metroPanel2.HorizontalScrollbarHighlightOnWheel = false;
			metroPanel2.HorizontalScrollbarSize = 10;
			metroPanel2.Location = new Point(8, 102);
			metroPanel2.Name = "metroPanel2";
			metroPanel2.Size = new Size(705, 488);
			metroPanel2.TabIndex = 4;
			metroPanel2.VerticalScrollbarBarColor = true;
			metroPanel2.VerticalScrollbarHighlightOnWheel = false;
			metroPanel2.VerticalScrollbarSize = 10;
			// 
			// MetroSupport
			// 
			AutoScaleMode = AutoScaleMode.None;
			Controls.Add(metroPanel2);
			Controls.Add(siteLink);
			Controls.Add(_ctrQAForWinUserLabel);
			Name = "MetroSupport";
			Size = new Size(718, 608);
			metroPanel1.ResumeLayout(false);
			metroPanel1.PerformLayout();
			UserNameFlowLayout.ResumeLayout(false);
			UserNameFlowLayout.PerformLayout();
			EmailLayoutPanel.ResumeLayout(false);
			EmailLayoutPanel.PerformLayout();
			metroPanel2.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
    }
}
