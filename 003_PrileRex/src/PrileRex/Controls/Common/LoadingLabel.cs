using System.Windows.Forms;

namespace PrileRex.Controls.Common
{
    /// <summary>
    /// Label with a small progress bar, shown while a dialog waits for the server.
    /// </summary>
    public class LoadingLabel : UserControl
    {
        private readonly Label _ctrLabel = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };

        public LoadingLabel()
        {
            Controls.Add(_ctrLabel);
            Controls.Add(new ProgressBar { Dock = DockStyle.Left, Width = 40, Style = ProgressBarStyle.Marquee });
        }

        /// <summary>
        /// Shows the progress with the given text.
        /// </summary>
        public void ShowProgress(string text)
        {
            _ctrLabel.Text = text;
            Visible = true;
            Refresh();
        }

        /// <summary>
        /// Hides the progress.
        /// </summary>
        public void HideProgress()
        {
            Visible = false;
        }
    }
}
