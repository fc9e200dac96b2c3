using System.Drawing;
using System.Windows.Forms;

namespace LorriNo
{
    /// <summary>
    /// Borderless-form behaviour on plain mouse events: bound title areas move the window, and
    /// with ShowCustomSizeBorder the form's own edges resize it.
    /// </summary>
    public class FormBase : FormSkinBase
    {
        private const int SizeBorder = 5;

        private bool moving;
        // Edges grabbed by the current resize: -1 left/top, 1 right/bottom, 0 none.
        private int sizeX, sizeY;
        private Point lastPoint;

        public bool ShowCustomSizeBorder { get; set; }

        public void BindTitleAreaEventHandler(Control control, bool bind)
        {
            control.MouseDown -= TitleArea_MouseDown;
            control.MouseMove -= TitleArea_MouseMove;
            control.MouseUp -= TitleArea_MouseUp;
            if (bind)
            {
                control.MouseDown += TitleArea_MouseDown;
                control.MouseMove += TitleArea_MouseMove;
                control.MouseUp += TitleArea_MouseUp;
            }
        }

        private void TitleArea_MouseDown(object sender, MouseEventArgs e)
        {
            moving = e.Button == MouseButtons.Left;
            lastPoint = e.Location;
        }

        private void TitleArea_MouseMove(object sender, MouseEventArgs e)
        {
            // The title area moves with the form, so the grab point stays where it was pressed.
            if (moving)
                Location = new Point(Left + e.X - lastPoint.X, Top + e.Y - lastPoint.Y);
        }

        private void TitleArea_MouseUp(object sender, MouseEventArgs e)
        {
            moving = false;
        }

        private static int Edge(int pos, int length)
        {
            return pos < SizeBorder ? -1 : pos >= length - SizeBorder ? 1 : 0;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!ShowCustomSizeBorder || e.Button != MouseButtons.Left)
                return;
            sizeX = Edge(e.X, ClientSize.Width);
            sizeY = Edge(e.Y, ClientSize.Height);
            lastPoint = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!ShowCustomSizeBorder)
                return;
            if (sizeX == 0 && sizeY == 0)
            {
                int x = Edge(e.X, ClientSize.Width), y = Edge(e.Y, ClientSize.Height);
                Cursor = x == 0 && y == 0 ? Cursors.Default : x == 0 ? Cursors.SizeNS : y == 0 ? Cursors.SizeWE : x == y ? Cursors.SizeNWSE : Cursors.SizeNESW;
                return;
            }
            Rectangle r = Bounds;
            int dx = e.X - lastPoint.X, dy = e.Y - lastPoint.Y;
            // A right/bottom edge follows the pointer inside the form; a left/top edge moves the
            // form's origin with it, and the minimum size holds the opposite edge still.
            if (sizeX > 0) { Width = r.Width + dx; lastPoint.X += Width - r.Width; }
            if (sizeX < 0) { Width = r.Width - dx; Left = r.Right - Width; }
            if (sizeY > 0) { Height = r.Height + dy; lastPoint.Y += Height - r.Height; }
            if (sizeY < 0) { Height = r.Height - dy; Top = r.Bottom - Height; }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            sizeX = sizeY = 0;
        }
    }
}
