using System.Windows.Forms;

namespace Sage.CRE300.AccountingUI
{
    /// <summary>
    /// Opens the program's help files.
    /// </summary>
    public class WindowsHelp
    {
        /// <summary>
        /// Opens the help file at the given topic.
        /// </summary>
        public void ShowHelp(string helpFile, string helpTopic)
        {
            Help.ShowHelp(null, helpFile, HelpNavigator.Topic, helpTopic);
        }
    }
}
