/*
 * A link label showing the site's host name that opens the site address with Process.Start when
 * clicked.
 */
using System.Diagnostics;
using System.Windows.Forms;

namespace PrileRex.Controls.Common
{
    /// <summary>
    /// Link to the vendor's site.
    /// </summary>
    public class CompanyLink : LinkLabel
    {
        private const string SiteUrl = "http://www.vendor.example/";

        public CompanyLink()
        {
            Text = "www.vendor.example";
        }

        protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
        {
            base.OnLinkClicked(e);
            // Disposes the returned process at once; using tolerates a null return.
            using (Process.Start(SiteUrl)) { }
        }
    }
}
