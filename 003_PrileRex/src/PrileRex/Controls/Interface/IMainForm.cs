/*
 * Lets callers bring the main form up on a given tab, optionally with an action, or show a start
 * notification.
 */
namespace PrileRex.Controls.Interface
{
    public interface IMainForm
    {
        void Show(int tabIndex, string action = null);
        void ShowStartNotification();
    }
}
