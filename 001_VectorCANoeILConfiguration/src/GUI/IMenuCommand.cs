namespace Vector.CANoe.ILConfiguration.GUI
{
    /// <summary>
    /// Contract for one context menu command on a grid item. The menu calls CanExecute to decide
    /// whether the entry is available for the clicked item, and calls Execute only then. Execute
    /// must handle its own errors, since the caller does not catch them.
    /// </summary>
    interface IMenuCommand
    {
        /// <summary>
        /// This method is called if the user clicks on the corressponding MenuItem, it does error-handling
        /// itself.
        /// </summary>
        /// <param name="item">The ViewGridItem on which the user clicked</param>
        void Execute(ViewGridItem item);

        /// <summary>
        /// Determines if this MenuItem can be executed depending on the state of the corresponding ViewGridItem.
        /// </summary>
        /// <param name="item">The ViewGridItem on which the user clicked</param>
        /// <returns></returns>
        bool CanExecute(ViewGridItem item);
    }
}
