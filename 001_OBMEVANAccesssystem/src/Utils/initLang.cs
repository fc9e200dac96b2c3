using System.Collections.Generic;
using System.Windows.Forms;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// Puts a form's texts into the chosen language.
    /// </summary>
    public static class initLang
    {
        /// <summary>
        /// Sets the Text of each control of the form that has a "FormName.ControlName" text.
        /// </summary>
        public static void LocaleForm(Form form, string formName)
        {
            foreach (KeyValuePair<string, string> text in ShowMsgInfos.Texts)
            {
                if (!text.Key.StartsWith(formName + "."))
                {
                    continue;
                }
                foreach (Control control in form.Controls.Find(text.Key.Substring(formName.Length + 1), true))
                {
                    control.Text = text.Value;
                }
            }
        }
    }
}
