/*
 * A label whose text is fixed at construction from a resource template filled with the product's
 * long name.
 */
using System.Globalization;
using System.Windows.Forms;
using PrileRex.Common;

namespace PrileRex.Controls.Common
{
    /// <summary>
    /// Copyright line of the product.
    /// </summary>
    public class CopyRightLabel : Label
    {
        public CopyRightLabel()
        {
            Text = string.Format(CultureInfo.InvariantCulture, Strings.CompanyRightsTpl, VsApplication.ProductLongName);
        }
    }
}
