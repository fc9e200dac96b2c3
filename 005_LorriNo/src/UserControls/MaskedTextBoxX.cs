using System.Globalization;
using System.Windows.Forms;

namespace UserControls
{
    public class MaskedTextBoxX : MaskedTextBox
    {
        /// <summary>
        /// Keeps the text across a culture change, as .NET does; Mono's MaskedTextBox clears it.
        /// </summary>
        public new CultureInfo Culture
        {
            get { return base.Culture; }
            set
            {
                string text = Text;
                base.Culture = value;
                Text = text;
            }
        }
    }
}
