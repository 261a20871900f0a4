/*
 * Switches a control between busy and normal states by setting its cursor and wait-cursor flag,
 * optionally also driving a LoadingLabel.
 */
using System.Windows.Forms;
using PrileRex.Controls.Common;

namespace PrileRex.Tools.Extensions.System.Windows.Forms
{
    public static class ControlExt
    {
        /// <summary>
        /// Toggles the loading indicator on/off.
        /// </summary>
        /// <param name="show">if set to <c>true</c> [show].</param>
        public static void ToggleLoading(this Control extensible, bool show)
        {
            // Both Cursor and UseWaitCursor are set, so the control and its child controls show
            // the same cursor.
            if (show)
            {
                extensible.Cursor = Cursors.WaitCursor;
                extensible.UseWaitCursor = true;
            }
            else
            {
                extensible.Cursor = Cursors.Default;
                extensible.UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Starts the busy state and shows loadText on the label. End it with the two-argument
        /// overload, which hides the label and restores the default cursor.
        /// </summary>
        public static void ToggleLoading(this Control extensible, LoadingLabel loadCtr, string loadText){
            loadCtr.ShowProgress(loadText);
            extensible.Cursor = Cursors.WaitCursor;
            extensible.UseWaitCursor = true;
        }
        public static void ToggleLoading(this Control extensible, LoadingLabel loadCtr)
        {
            loadCtr.HideProgress();
            extensible.Cursor = Cursors.Default;
            extensible.UseWaitCursor = false;
        }
    }
}
