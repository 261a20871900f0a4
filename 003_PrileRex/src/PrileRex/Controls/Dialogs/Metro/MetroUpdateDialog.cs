/*
 * Shows a software-update dialog that either receives update info or fetches it on a worker
 * thread, then probes each download link in parallel with an HTTP request. The first link that
 * answers 200 OK claims the single slot in _chosenLink and switches the form to the download view;
 * all control changes go through Invoke because they start on pool threads. After waiting up to
 * five seconds, FindWorkingLink tries to claim the slot with an empty marker, and if that succeeds
 * no link won and the support/error view is shown. The Tag of the download button decides what its
 * click does.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Forms;
using PrileRex.Common.Models.ApiServer.Results;
using PrileRex.Common.Resources;
using MetroFramework;
using System.Net;
using System.Threading;

namespace PrileRex.Controls.Dialogs.Metro
{
    public class MetroUpdateDialog : MetroBaseDialog
    {
        private IContainer components;

        private MetroFramework.Controls.MetroButton _ctrButtonSupportDownload;
        private MetroFramework.Controls.MetroButton _ctrButtonCancel;
        private Label _ctLabelBody;
        /// <summary>
        /// Capacity 1 and nothing ever takes from it, so only the first successful TryAdd wins and
        /// every later one returns false; this decides whether the download view or the support
        /// view appears.
        /// </summary>
        private BlockingCollection<string> _chosenLink = new BlockingCollection<string>(1);
        private CheckUpdateResponseData _updInfo;
        private MetroFramework.Controls.MetroProgressSpinner _ctrLoadingLabel;

        /// <summary>
        /// Used when update info is already known: skips the server check and goes straight to
        /// probing links on a worker thread.
        /// </summary>
        public MetroUpdateDialog(CheckUpdateResponseData info)
        {
            _updInfo = info;
            InitializeComponent();
            Initialize();
            Localize();
            Task.Run(() =>
            {
                FindWorkingLink();
            });
        }

        /// <summary>
        /// Fetches the update info itself; any exception thrown inside the try, including one from
        /// Invoke, ends in the error view with a Cancel button.
        /// </summary>
        public MetroUpdateDialog()
        {
            InitializeComponent();
            Initialize();
            Localize();
            Task.Run(() =>
            {
                try
                {
                    _updInfo = PrileRexApi.CheckUpdates();
                    // The flag is compared as the string "1"; any other value, including null,
                    // shows the up-to-date view.
                    if (_updInfo.IsUpdateAvailable == "1")
                    {
                        Task.Run(() =>
                        {
                            FindWorkingLink();
                        });
                    }
                    else
                    {
                        Invoke(new MethodInvoker(() => {
                            _ctrLoadingLabel.Visible = false;
                            _ctLabelBody.Text = String.Format(Strings.software_update_up_to_date_subtitle, _updInfo.CurrentVersion);
                            _ctLabelBody.Visible = true;
                            _ctrButtonCancel.Text = Strings.close_label;
                            _ctrButtonCancel.Visible = true;
                        }));
                    }
                }
                catch (Exception)
                {
                    Invoke(new MethodInvoker(() => {
                        _ctLabelBody.Visible = true;
                        _ctLabelBody.Text = Strings.error_server_responce_error;
                        _ctrButtonCancel.Visible = true;
                        _ctrButtonCancel.Text = Strings.Cancel;
                        _ctrLoadingLabel.Visible = false;
                    }));
                }
            });
        }

        private void Initialize()
        {
            CSharpAnalytics.AutoMeasurement.Client.TrackScreenView("MetroUpdateScreen");
        }

        private void Localize()
        {
            Text = Strings.software_update_window_title;

            // Only the exact ar-SA culture gets the mirrored layout; other Arabic cultures keep
            // left-to-right.
            if (CultureInfo.CurrentUICulture.Equals(CultureInfo.GetCultureInfo("ar-SA")))
            {
                RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;
            }
        }
        /// <summary>
        /// Waits one second, then starts one probe task per link; the slot in _chosenLink
        /// arbitrates between the probes and the timeout fallback below.
        /// </summary>
        private void FindWorkingLink()
        {
            Thread.Sleep(1000);
            List<Task> tasks = new List<Task>();
            foreach (var item in _updInfo.Links)
            {
                tasks.Add(Task.Factory.StartNew(() =>
                {
                    // TryAdd runs only after a probe succeeds, so the first working link to answer
                    // wins, not the first in list order: with A answering OK after 3 s and B after
                    // 1 s, B is chosen.
                    if (IsWorkingLink(item.UrlToUpdate) && _chosenLink.TryAdd(item.UrlToUpdate))
                    {
                        // Invoke throws if the form's handle is gone, for example after the dialog
                        // is closed; the empty catch drops that.
                        try
                        {
                            Invoke(new MethodInvoker(() => {
                                _ctrLoadingLabel.Visible = false;
                                _ctrButtonSupportDownload.Visible = true;
                                _ctrButtonSupportDownload.Text = Strings.download_button_label;
                                _ctrButtonSupportDownload.Tag = "update";
                                _ctLabelBody.Text = String.Format(Strings.software_update_update_available_subtitle, _updInfo.CurrentVersion);
                                _ctLabelBody.Visible = true;
                                _ctrButtonCancel.Text = Strings.remind_label;
                                _ctrButtonCancel.Visible = true;
                            }));
                        }
                        catch
                        {

                        }
                    }
                }));
            }

            // Returns after 5000 ms even if probes are still running; those keep running, and any
            // later success loses the slot to the empty marker.
            Task.WaitAll(tasks.ToArray(), 5000);
            // fills the one slot, so a link that answers later no longer replaces the support view
            if (_chosenLink.TryAdd(String.Empty))
            {
                try
                {
                    Invoke(new MethodInvoker(() => {
                        _ctrButtonSupportDownload.Visible = true;
                        _ctrButtonSupportDownload.Text = Strings.ContactOurSupportTeam;
                        _ctrButtonSupportDownload.Tag = "support";
                        _ctLabelBody.Text = Strings.error_server_responce_error;
                        _ctLabelBody.Visible = true;
                        _ctrButtonCancel.Text = Strings.close_label;
                        _ctrButtonCancel.Visible = true;
                        _ctrLoadingLabel.Visible = false;
                    }));
                }
                catch
                {
                }
            }
        }

        private static bool TryGetWebUri(string url, out Uri uri)
        {
            return Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Only a final status of 200 counts as working; a 404, a timeout or an unparsable URL all
        /// give false.
        /// </summary>
        private bool IsWorkingLink(string url)
        {
            HttpWebResponse response = null;
            Uri uri;
            if (!TryGetWebUri(url, out uri))
            {
                return false;
            }
            try
            {
                WebRequest request = WebRequest.Create(url); //Creating the HttpWebRequest
                request.Timeout = 5000;
                response = request.GetResponse() as HttpWebResponse;
            }
            catch (WebException ex)
            {
                // For protocol errors such as 404 the response travels on the exception, so its
                // status can still be read and it is disposed below; on a timeout it is null.
                response = ex.Response as HttpWebResponse;
            }
            catch { }
            // A using block accepts a null response, so the failure paths reach the status check
            // without a separate null guard.
            using (response)
            {
                if ((response == null) || (response.StatusCode != HttpStatusCode.OK))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// The Tag was set by FindWorkingLink: "support" closes with Abort, "update" opens the
        /// chosen link and closes.
        /// </summary>
        private void OnButtonSupportDownload_Click(object sender, EventArgs e)
        {
            if(_ctrButtonSupportDownload.Tag == "support")
            {
                Close(DialogResult.Abort);
            }
            if (_ctrButtonSupportDownload.Tag == "update")
            {
                Uri uri;
                // The first element is the URL that won the slot, since Tag "update" is set only
                // after a real link claimed it; it is checked again before being passed to
                // Process.Start.
                if (TryGetWebUri(_chosenLink.ToArray().GetValue(0).ToString(), out uri))
                {
                    Process.Start(uri.AbsoluteUri);
                }
                Close();
            }
        }

        private void OnButtonCancel_Click(object sender, EventArgs e)
        {
            Close(DialogResult.Cancel);
        }

        #region Dispose

        /// <summary>
        /// components is never assigned here, so only the base disposal does any work.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Designer generated code

        private void InitializeComponent()
        {
            this._ctrButtonSupportDownload = new MetroFramework.Controls.MetroButton();
            this._ctrButtonCancel = new MetroFramework.Controls.MetroButton();
            this._ctLabelBody = new System.Windows.Forms.Label();
            this._ctrLoadingLabel = new MetroFramework.Controls.MetroProgressSpinner();
            this.SuspendLayout();
            // 
            // _ctrButtonSupportDownload
            // 
            this._ctrButtonSupportDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ctrButtonSupportDownload.FontSize = MetroFramework.MetroButtonSize.Small;
            this._ctrButtonSupportDownload.FontWeight = MetroFramework.MetroButtonWeight.Regular;
            this._ctrButtonSupportDownload.Location = new System.Drawing.Point(223, 183);
            this._ctrButtonSupportDownload.Margin = new System.Windows.Forms.Padding(2);
            this._ctrButtonSupportDownload.Name = "_ctrButtonSupportDownload";
            this._ctrButtonSupportDownload.Size = new System.Drawing.Size(118, 37);
            this._ctrButtonSupportDownload.TabIndex = 45;
            this._ctrButtonSupportDownload.Text = "support/download";
            this._ctrButtonSupportDownload.UseSelectable = true;
            this._ctrButtonSupportDownload.Visible = false;
            this._ctrButtonSupportDownload.Click += new System.EventHandler(this.OnButtonSupportDownload_Click);
            // 
            // _ctrButtonCancel
            // 
            this._ctrButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ctrButtonCancel.FontSize = MetroFramework.MetroButtonSize.Small;
            this._ctrButtonCancel.FontWeight = MetroFramework.MetroButtonWeight.Regular;
            this._ctrButtonCancel.Location = new System.Drawing.Point(366, 183);
            this._ctrButtonCancel.Margin = new System.Windows.Forms.Padding(2);
            this._ctrButtonCancel.Name = "_ctrButtonCancel";
            this._ctrButtonCancel.Size = new System.Drawing.Size(126, 37);
            this._ctrButtonCancel.TabIndex = 46;
            this._ctrButtonCancel.Text = "cancel";
            this._ctrButtonCancel.UseSelectable = true;
            this._ctrButtonCancel.Visible = false;
            this._ctrButtonCancel.Click += new System.EventHandler(this.OnButtonCancel_Click);
            // 
            // _ctLabelBody
            // 
            this._ctLabelBody.Font = new System.Drawing.Font("Segoe UI Light", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ctLabelBody.Location = new System.Drawing.Point(10, 23);
            this._ctLabelBody.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._ctLabelBody.Name = "_ctLabelBody";
            this._ctLabelBody.Size = new System.Drawing.Size(482, 158);
            this._ctLabelBody.TabIndex = 48;
            this._ctLabelBody.Text = "message";
            this._ctLabelBody.Visible = false;
            // 
            // _ctrLoadingLabel
            // 
            this._ctrLoadingLabel.Location = new System.Drawing.Point(223, 88);
            this._ctrLoadingLabel.Margin = new System.Windows.Forms.Padding(2);
            this._ctrLoadingLabel.Maximum = 100;
            this._ctrLoadingLabel.Minimum = 15;
            this._ctrLoadingLabel.Name = "_ctrLoadingLabel";
            this._ctrLoadingLabel.Size = new System.Drawing.Size(34, 37);
            this._ctrLoadingLabel.TabIndex = 49;
            this._ctrLoadingLabel.TabStop = false;
            this._ctrLoadingLabel.UseSelectable = true;
            this._ctrLoadingLabel.Value = 70;
            // 
            // MetroUpdateDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(509, 233);
            this.Controls.Add(this._ctrLoadingLabel);
            this.Controls.Add(this._ctLabelBody);
            this.Controls.Add(this._ctrButtonSupportDownload);
            this.Controls.Add(this._ctrButtonCancel);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Movable = false;
            this.Name = "MetroUpdateDialog";
            this.Padding = new System.Windows.Forms.Padding(15, 60, 15, 16);
            this.Resizable = false;
            this.ShowIcon = false;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
