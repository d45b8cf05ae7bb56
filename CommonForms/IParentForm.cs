namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The console main window, as the form managers that show pages in it see it.
    /// </summary>
    public interface IParentForm
    {
        /// <summary>
        /// True stops the window's layout while pages are swapped; false lays it out again.
        /// </summary>
        bool FreezePainting { set; }

        /// <summary>
        /// Shows the name of the current page in the window's caption.
        /// </summary>
        void SetFormCaption(string caption);
    }
}
