/*
 * Collects a support request (assistance type, comment, optional attached file, email, user name
 * and a statistics flag) and sends it through TorvarelApi.ReportTicket on a background task while
 * the dialog waits. The constructor fills the type list, prefills email and login from Settings,
 * builds the open-file filter from the GDI+ image encoders, then localizes all text. Three change
 * handlers apply one shared rule to enable Submit. The attach button toggles a Base64 copy of the
 * chosen file. Submit blocks for up to 300 seconds, then either closes with OK or shows an error
 * and stays open.
 */
namespace PrileRex.Controls.Dialogs.Classic
{
    using System;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.IO;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using global::PrileRex.Common.Tools.Extensions.System;
    using global::PrileRex.Controls.Common;
    using global::PrileRex.Tools.Ui;
    using global::PrileRex.Tools.Extensions.System.Windows.Forms;

    public partial class ContactUsDialog : BaseDialog
    {
        /// <summary>
        /// InitializeComponent must run first because Initialize and Localize fill controls it
        /// creates. Setting the combo index and the email text in Initialize fires the
        /// Submit-enable handlers, and index 0 keeps Submit disabled.
        /// </summary>
        public ContactUsDialog()
        {
            this.InitializeComponent();
            this.Initialize();
            this.Localize();
        }

        /// <summary>
        /// Is null when nothing is selected; Submit reads its Value and depends on Submit being
        /// enabled only when the index is above 0.
        /// </summary>
        private PairRecord TicketAssistanceType
        {
            get { return this._ctrComboBoxAssistanceType.SelectedItem as PairRecord; }
        }

        private string TicketComment
        {
            get { return this._ctrTextBoxComment.Text; }
        }

        /// <summary>
        /// Holds the Base64 text of the attached file, or null when there is none; whether it is
        /// valid decides if the attach button attaches or detaches.
        /// </summary>
        private string TicketScreenshot{ get; set; }

        private string TicketEmail
        {
            get { return this._ctrTextBoxEmail.Text; }
        }

        /// <summary>
        /// Returns default(DateTime), which is DateTime.MinValue, when Data.HasSubscribe is false,
        /// so the ticket always carries a date.
        /// </summary>
        private DateTime SubscriptionExpirationDate
        {
            get
            {
                var value = new DateTime();
                if (this.Data.HasSubscribe)
                {
                    value = this.Data.GetSubscribeProduct().ExpirationDate;
                }
                return value;
            }
        }

        private string TicketUserName
        {
            get { return this._ctrTextBoxUserName.Text; }
        }

        private bool TicketAddStatistics
        {
            get { return this._ctrCheckBoxStatistics.Checked; }
        }

        /// <summary>
        /// Index 0 is the "na" placeholder added first in Initialize, so leaving it selected counts
        /// as no choice.
        /// </summary>
        private bool IsValidAssistanceType
        {
            get { return this._ctrComboBoxAssistanceType.SelectedIndex > 0; }
        }

        private bool IsValidComment
        {
            get { return this.TicketComment.IsValid(); }
        }

        private bool IsValidEmail
        {
            get { return ValidatorHelper.IsValidEmail(this.TicketEmail, true); }
        }

        #region Private Methods

        private void Initialize()
        {
            this._ctrComboBoxAssistanceType.Items.Add(new PairRecord("na", Strings.AssistanceType0));
            this._ctrComboBoxAssistanceType.Items.Add(new PairRecord("installation", Strings.AssistanceType1));
            this._ctrComboBoxAssistanceType.Items.Add(new PairRecord("purchasing", Strings.AssistanceType2));
            this._ctrComboBoxAssistanceType.Items.Add(new PairRecord("connection", Strings.AssistanceType3));
            this._ctrComboBoxAssistanceType.Items.Add(new PairRecord("other", Strings.AssistanceType4));
            this._ctrComboBoxAssistanceType.SelectedIndex = 0;
            this._ctrTextBoxEmail.Text = this.Settings.AccEmail;
            this._ctrTextBoxUserName.Text = this.Settings.AccLogin;
            // Entry 0 is a combined entry whose extension list grows by one per codec, joined with
            // ';', and every codec also adds its own entry. With codecs A and B the list ends as
            // [combined(A;B), A, B], and these are joined with '|' into the dialog filter.
            var imageFiles = new System.Collections.Generic.List<string>();
            foreach (var codec in ImageCodecInfo.GetImageEncoders())
            {
                if (imageFiles.Count == 0)
                {
                    imageFiles.Add(string.Format(CultureInfo.InvariantCulture, Strings.AttachedImageFilesTpl, codec.FilenameExtension));
                }
                else
                {
                    imageFiles[0] = string.Format(CultureInfo.InvariantCulture, "{0};{1}", imageFiles[0], codec.FilenameExtension);
                }
                imageFiles.Add(string.Format(CultureInfo.InvariantCulture, Strings.AttachedFilesTpl, codec.FormatDescription, codec.FilenameExtension));
            }
            this._ctrOpenFileDialog.Filter = string.Join("|", imageFiles);
            CSharpAnalytics.AutoMeasurement.Client.TrackScreenView("ContactUsScreen");
        }

        private void Localize()
        {
            this._ctrLabel1.Text = Strings.ContactUsWhatAssistance;
            this._ctrLabel2.Text = Strings.ContactUsWhatQuestion;
            this._ctrLabel3.Text = Strings.ContactUsHaveFile;
            this._ctrLabel4.Text = Strings.EmailAddressLabel;
            this._ctrLabel5.Text = Strings.ContactUsWhatUserName;
            this._ctrCheckBoxStatistics.Text = Strings.ContactUsSendStatistics;
            this._ctrLabelAttachedFile.Text = Strings.NoFileAttached;
            this._ctrButtonAttachDetachFile.Text = Strings.AttachFile;
            this._ctrButtonSubmit.Text = Strings.Submit;
            this._ctrButtonCancel.Text = Strings.Cancel;
            this.Text = Strings.ContactOurSupportTeam;
            // Only the exact ar-SA culture mirrors the form right-to-left; other Arabic cultures
            // keep the default layout.
            if (CultureInfo.CurrentUICulture.Equals(CultureInfo.GetCultureInfo("ar-SA")))
            {
                this.RightToLeft = RightToLeft.Yes;
                this.RightToLeftLayout = true;
            }
        }

        /// <summary>
        /// All three change handlers apply the same rule, so a change to the rule must be made in
        /// each of them.
        /// </summary>
        private void OnComboBoxAssistanceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this._ctrButtonSubmit.Enabled = this.IsValidAssistanceType && this.IsValidComment && this.IsValidEmail;
        }

        private void OnTextBoxComment_TextChanged(object sender, EventArgs e)
        {
            this._ctrButtonSubmit.Enabled = this.IsValidAssistanceType && this.IsValidComment && this.IsValidEmail;
        }

        private void OnTextBoxEmail_TextChanged(object sender, EventArgs e)
        {
            this._ctrButtonSubmit.Enabled = this.IsValidAssistanceType && this.IsValidComment && this.IsValidEmail;
        }

        private void OnButtonAttachDetachFile_Click(object sender, EventArgs e)
        {
            // A click while a file is attached detaches it and resets the button and label, with
            // no dialog shown.
            if (this.TicketScreenshot.IsValid())
            {
                this.TicketScreenshot = null;
                this._ctrButtonAttachDetachFile.Text = Strings.AttachFile;
                this._ctrLabelAttachedFile.Text = Strings.NoFileAttached;
            }
            else
            {
                // Stays null when the user cancels the file dialog, so the attachment state is
                // left unchanged.
                var filename = (string)null;
                if (this._ctrOpenFileDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    filename = this._ctrOpenFileDialog.FileName;
                }
                if (filename.IsValid())
                {
                    byte[] bytes;
                    // Reads the whole file into one buffer sized to its length. The Base64 result
                    // is about a third larger, for example 3 bytes become 4 characters.
                    using (var stream = new FileStream(filename, FileMode.Open, FileAccess.Read))
                    {
                        bytes = new byte[stream.Length];
                        stream.Read(bytes, 0, bytes.Length);
                    }
                    this.TicketScreenshot = Convert.ToBase64String(bytes);
                    this._ctrButtonAttachDetachFile.Text = Strings.DetachFile;
                    // SafeFileName gives only the file name without its folder, so the label shows
                    // no full path.
                    this._ctrLabelAttachedFile.Text = string.Format(CultureInfo.InvariantCulture, Strings.FileAttached, this._ctrOpenFileDialog.SafeFileName);
                }
            }
        }

        private void OnButtonSubmit_Click(object sender, EventArgs e)
        {
            // The lambda captures error and passes it by ref, so anything ReportTicket assigns is
            // visible here after Wait returns.
            var error = default(global::PrileRex.Common.Models.ApiServer.Error);
            var completed = false;
            try
            {
                this.ToggleLoading(this._ctrLoadingLabel, Strings.ReportTicketLoadMessage);
                // The ticket values are read from the controls here on the UI thread and passed in
                // as state. The task only casts them back by position, so the array order must
                // match the ReportTicket parameters.
                var task = Task.Factory.StartNew((state) =>
                {
                    var args = state as object[];
                    if (args != null)
                    {
                        this.TorvarelApi.ReportTicket(
                            (string)args[0],
                            (string)args[1],
                            (DateTime)args[2],
                            (string)args[3],
                            (string)args[4],
                            (string)args[5],
                            (bool)args[6],
                            ref error
                        );
                    }
                },
                new object[] {
                    this.TicketUserName,
                    this.TicketEmail,
                    this.SubscriptionExpirationDate,
                    this.TicketAssistanceType.Value.ToString(),
                    this.TicketComment,
                    this.TicketScreenshot,
                    this.TicketAddStatistics
                });
                try
                {
                    // Blocks the UI thread for up to 300 seconds and returns false on timeout. A
                    // fault inside the task surfaces here as the AggregateException caught below.
                    completed = task.Wait(TimeSpan.FromSeconds(300));
                }
                finally
                {
                    // A task is disposed only once it has completed, because disposing one that is
                    // still running throws.
                    if (task.IsCompleted)
                    {
                        task.Dispose();
                    }
                }
            }
            catch (AggregateException ex)
            {
                this.State.HandleException(ex);
            }
            finally
            {
                // Runs on every path, including timeout and exceptions, so the loading label never
                // stays shown.
                this.ToggleLoading(this._ctrLoadingLabel);
            }
            // A timeout, a caught exception or a non-null error all lead to the failure message,
            // and in that case the dialog is not closed.
            if (completed && error == null)
            {
                MessageBox.Show(this, Strings.ReportTicketSuccessMessage, Strings.ReportTicketSuccessTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close(System.Windows.Forms.DialogResult.OK);
            }
            else
            {
                MessageBox.Show(this, Strings.ReportTicketFailMessage, Strings.ReportTicketFailTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Closes with Cancel and sends nothing, even when a file is attached.
        /// </summary>
        private void OnButtonCancel_Click(object sender, EventArgs e)
        {
            this.Close(System.Windows.Forms.DialogResult.Cancel);
        }

        #endregion
    }
}
