namespace Sage.CRE300.AccountingUI.Interfaces
{
    /// <summary>
    /// Handed in by the program that hosts a task window, so the window can tell it when it ends.
    /// </summary>
    public interface IEndTaskNotifier
    {
        /// <summary>
        /// Asks the host whether the task may end; false keeps the window open.
        /// </summary>
        bool BeforeEndTask();

        /// <summary>
        /// Tells the host that the task ends.
        /// </summary>
        void EndTask();
    }
}
