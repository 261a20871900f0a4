/*
 * Defines a control's lifecycle: an initialisation flag, initialise, activate, deactivate and
 * named actions.
 */
namespace PrileRex.Tools.Ui
{
    internal interface IWorkflowControl
    {
        bool IsInitialize { get; set; }

        void Initialize();
        void Activate();
        void Deactivate();

        void DoAction(string action);
    }
}
