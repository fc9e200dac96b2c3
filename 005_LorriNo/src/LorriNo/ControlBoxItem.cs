/*
 * A caption button drawn only as its background image. The image swaps as the pointer enters and
 * leaves, and PerformClick raises Click from code just as a pointer click does.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LorriNo
{
    /// <summary>
    /// Caption button shown as its background image: NormalImage, or MouseHoverImage while the
    /// pointer is over it.
    /// </summary>
    public class ControlBoxItem : Control
    {
        private Image normalImage;

        public Image NormalImage
        {
            get { return normalImage; }
            set
            {
                // Kept apart from BackgroundImage so that OnMouseLeave can restore it after a
                // hover has replaced the background.
                normalImage = value;
                BackgroundImage = value;
            }
        }

        public Image MouseHoverImage { get; set; }

        public void PerformClick()
        {
            OnClick(EventArgs.Empty);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // A null MouseHoverImage leaves the button with no image while hovered.
            BackgroundImage = MouseHoverImage;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            BackgroundImage = normalImage;
        }
    }
}
