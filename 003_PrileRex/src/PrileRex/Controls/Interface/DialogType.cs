namespace PrileRex.Controls.Interface
{
    /// <summary>
    /// Dialogs opened through <see cref="IMainForm.Show"/>; the value is the index of the tab that opens it.
    /// </summary>
    public enum DialogType
    {
        /// <summary>
        /// The value is passed to Show as a tab index, so it must match that tab's position.
        /// </summary>
        SignInDialog = 1
    }
}
