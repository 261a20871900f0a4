using System.Drawing;
using System.Windows.Forms;

namespace PrileRex.Controls.Common
{
    /// <summary>
    /// Red "*" beside a required field; shows the field's hint as a tooltip.
    /// </summary>
    public class RequiredLabel : Label
    {
        private readonly ToolTip _toolTip = new ToolTip();

        public RequiredLabel()
        {
            Text = "*";
            ForeColor = Color.Red;
            Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold);
        }

        /// <summary>
        /// Gets or sets the icon of the hint.
        /// </summary>
        public ToolTipIcon ToolTipIcon
        {
            get { return _toolTip.ToolTipIcon; }
            set { _toolTip.ToolTipIcon = value; }
        }

        /// <summary>
        /// Sets the title and text of the hint.
        /// </summary>
        public void SetHint(string title, string text)
        {
            _toolTip.ToolTipTitle = title;
            _toolTip.SetToolTip(this, text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
