/*
 * A Panel subclass that adds nothing to the base control.
 */
using System.Windows.Forms;

namespace UserControls
{
    public class PanelX : Panel
    {
    }
}
