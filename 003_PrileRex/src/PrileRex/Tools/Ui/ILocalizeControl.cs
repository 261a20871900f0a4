/*
 * Lets a control re-apply its localized text on request.
 */
namespace PrileRex.Tools.Ui
{
    internal interface ILocalizeControl
    {
        void Localize();
    }
}
