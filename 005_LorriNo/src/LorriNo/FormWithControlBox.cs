using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LorriNo
{
    /// <summary>
    /// FormWithTitlePanel with a close box at the right of the title panel.
    /// </summary>
    public class FormWithControlBox : FormWithTitlePanel
    {
        protected ControlBoxItem cbiClose;

        public FormWithControlBox()
        {
            cbiClose = new ControlBoxItem();
            cbiClose.Name = "cbiClose";
            cbiClose.Size = new Size(26, 26);
            // Docked inside the title's padding, so it stays at the right edge as the form resizes.
            cbiClose.Dock = DockStyle.Right;
            cbiClose.BackgroundImageLayout = ImageLayout.Center;
            cbiClose.NormalImage = DrawCross(Color.White);
            cbiClose.MouseHoverImage = DrawCross(Color.FromArgb(63, 66, 69));
            cbiClose.Click += delegate { OnCloseButtonClick(cbiClose); };
            pnlTitle.Controls.Add(cbiClose);
        }

        private static Bitmap DrawCross(Color color)
        {
            Bitmap bitmap = new Bitmap(14, 14);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Pen pen = new Pen(color, 2f))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.DrawLine(pen, 2, 2, 11, 11);
                g.DrawLine(pen, 11, 2, 2, 11);
            }
            return bitmap;
        }
    }
}
