/*
 * Shows a message in a warning box whose caption is the localized Warning text, or the built-in
 * default when no translation exists.
 */
using System.Windows.Forms;

namespace OBMEVAN.Utils
{
    public static class SysDialogs
    {
        public static void ShowWarningMessage(string message)
        {
            MessageBox.Show(message, ShowMsgInfos.GetInfo("Warning", "警告"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
