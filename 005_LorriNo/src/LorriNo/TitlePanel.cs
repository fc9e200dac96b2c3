using System;
using System.Drawing;
using System.Windows.Forms;

namespace LorriNo
{
    /// <summary>
    /// Title band that paints Caption in its Font and ForeColor at TextAlign, inside Padding,
    /// over its background image.
    /// </summary>
    public class TitlePanel : Panel
    {
        private string caption = "";
        private ContentAlignment textAlign = ContentAlignment.MiddleLeft;

        public event EventHandler CaptionChanged;

        public TitlePanel()
        {
            ResizeRedraw = true;
        }

        public string Caption
        {
            get { return caption; }
            set
            {
                // Raised only on a real change, which ends FormWithTitlePanel's Text/Caption loop.
                if (caption == value)
                    return;
                caption = value;
                Invalidate();
                if (CaptionChanged != null)
                    CaptionChanged(this, EventArgs.Empty);
            }
        }

        public ContentAlignment TextAlign
        {
            get { return textAlign; }
            set
            {
                textAlign = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // ContentAlignment is one bit per cell: 0x111 the left column, 0x222 the centre one;
            // below 0x10 the top row, below 0x100 the middle one.
            int a = (int)textAlign;
            using (StringFormat format = new StringFormat())
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                format.Alignment = (a & 0x111) != 0 ? StringAlignment.Near : (a & 0x222) != 0 ? StringAlignment.Center : StringAlignment.Far;
                format.LineAlignment = a < 0x10 ? StringAlignment.Near : a < 0x100 ? StringAlignment.Center : StringAlignment.Far;
                Rectangle r = ClientRectangle;
                r = new Rectangle(r.X + Padding.Left, r.Y + Padding.Top, r.Width - Padding.Horizontal, r.Height - Padding.Vertical);
                e.Graphics.DrawString(caption, Font, brush, r, format);
            }
        }
    }
}
