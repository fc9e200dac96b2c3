/*
 * Draws a custom title bar, border and caption buttons by painting straight into the window's
 * non-client area, but only when the OS major version is below 6; from version 6 on, every message
 * and box flag goes to the base Form unchanged. Style properties store their value and, once a
 * handle exists, send WM_NCPAINT so the frame repaints. WndProc routes paint, activation and mouse
 * messages to the Draw helpers, OnNCMouseMove and OnNCMouseDown. All three lay out ControlButtons
 * the same way: a right-aligned strip of caption-button-sized slots, one per visible item, in list
 * order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LorriNo
{
	public class FormSkinBase : Form
	{
		/// <summary>
		/// Window message numbers used below; WndProc compares against literal values, so editing a
		/// constant here does not change what it handles.
		/// </summary>
		private const int WM_NCPAINT = 133;

		private const int WM_NCACTIVATE = 134;

		private const int WM_NCCALCSIZE = 131;

		private const int WM_SETCURSOR = 32;

		private const int WM_NCLBUTTONDBLCLK = 163;

		private const int WM_NCUAHDRAWFRAME = 175;

		private const int WM_NCUAHDRAWCAPTION = 174;

		/// <summary>
		/// Storage for the box flags on OS major versions below 6, where the constructor leaves the
		/// base Form flags false.
		/// </summary>
		private bool _ControlBox;

		private bool _MaximizeBox;

		private bool _MinimizeBox;

		/// <summary>
		/// Backing list for ControlButtons; its order is the left-to-right order of the drawn
		/// slots.
		/// </summary>
		private List<ControlBoxItem> lstControlButton;

		private Color _capForeColor;

		private Color _capBGColor;

		private Color _BorderColor;

		private Font _capFont;

		private StringAlignment _capAlignment;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Created on first read, so the getter never returns null; the designer serializes the
		/// items into this same list.
		/// </summary>
		[Category("CustomControlBox")]
		[Description("The control box which will be show in the title bar.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(CollectionConverter))]
		public List<ControlBoxItem> ControlButtons
		{
			get
			{
				if (lstControlButton == null)
				{
					lstControlButton = new List<ControlBoxItem>();
				}
				return lstControlButton;
			}
		}

		/// <summary>
		/// MinButton, MaxButton and CloseButton are matched by reference against ControlButtons
		/// items, so an item gets minimize, maximize/restore or close behaviour only if this same
		/// instance is in the list.
		/// </summary>
		[Category("CustomControlBox")]
		[Description("The minimum box of the window.")]
		public ControlBoxItem MinButton { get; set; }

		[Category("CustomControlBox")]
		[Description("The maximum box of the window.")]
		public ControlBoxItem MaxButton { get; set; }

		[Category("CustomControlBox")]
		[Description("The close box of the window.")]
		public ControlBoxItem CloseButton { get; set; }

		/// <summary>
		/// These four images replace the MaxButton item's own images: the max pair is used in
		/// Normal state, the restore pair in Maximized state, and nothing is drawn for that item
		/// while minimized.
		/// </summary>
		[Category("CustomControlBox")]
		public Image MaxButtonNormalImage { get; set; }

		[Category("CustomControlBox")]
		public Image MaxButtonMouseHoverImage { get; set; }

		[Category("CustomControlBox")]
		public Image RestoreButtonNormalImage { get; set; }

		[Category("CustomControlBox")]
		public Image RestoreButtonMouseHoverImage { get; set; }

		[Category("CustomStyle")]
		[DisplayName("CaptionForeColor")]
		[DefaultValue(typeof(Color), "White")]
		[Description("The color of caption text.")]
		public Color CaptionForeColor
		{
			get
			{
				return _capForeColor;
			}
			set
			{
				// Each style setter stores the value and, once a window handle exists, sends
				// WM_NCPAINT with wParam 1 so the frame repaints at once; before that, the value
				// is simply used at the first paint.
				_capForeColor = value;
				if (base.IsHandleCreated)
				{
					SendMessage(base.Handle, 133, 1, 0);
				}
			}
		}

		[Category("CustomStyle")]
		public Font CaptionFont
		{
			get
			{
				return _capFont;
			}
			set
			{
				_capFont = value;
				if (base.IsHandleCreated)
				{
					SendMessage(base.Handle, 133, 1, 0);
				}
			}
		}

		[Category("CustomStyle")]
		[Description("The color of caption's background.")]
		[DisplayName("CaptionBackgroundColor")]
		[DefaultValue(typeof(Color), "122, 193, 66")]
		public Color CaptionBackgroundColor
		{
			get
			{
				return _capBGColor;
			}
			set
			{
				_capBGColor = value;
				if (base.IsHandleCreated)
				{
					SendMessage(base.Handle, 133, 1, 0);
				}
			}
		}

		[Category("CustomStyle")]
		[DefaultValue(typeof(StringAlignment), "Center")]
		[DisplayName("CaptionAlignment")]
		[Description("The Alignment of the caption")]
		public StringAlignment CaptionAlignment
		{
			get
			{
				return _capAlignment;
			}
			set
			{
				_capAlignment = value;
				if (base.IsHandleCreated)
				{
					SendMessage(base.Handle, 133, 1, 0);
				}
			}
		}

		[Description("The color of the form's boder.")]
		[Category("CustomStyle")]
		[DisplayName("BorderColor")]
		[DefaultValue(typeof(Color), "Green")]
		public Color BorderColor
		{
			get
			{
				return _BorderColor;
			}
			set
			{
				_BorderColor = value;
				if (base.IsHandleCreated)
				{
					SendMessage(base.Handle, 133, 1, 0);
				}
			}
		}

		/// <summary>
		/// GetWindowDC gives a DC for the whole window including the frame, so drawing coordinates
		/// start at the window's outer top-left corner; each handler releases the DC it obtains.
		/// </summary>
		[DllImport("User32.dll")]
		private static extern IntPtr GetWindowDC(IntPtr hwnd);

		[DllImport("User32.dll")]
		private static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);

		[DllImport("Kernel32.dll")]
		private static extern int GetLastError();

		[DllImport("user32.dll")]
		private static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

		/// <summary>
		/// The base box flags are cleared first; the new ControlBox, MaximizeBox and MinimizeBox
		/// setters then either turn them back on (major version 6 or later) or only record true in
		/// the private fields. InitializeComponent runs before these lines, so the values set here
		/// win.
		/// </summary>
		public FormSkinBase()
		{
			InitializeComponent();
			base.ControlBox = false;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			ControlBox = true;
			MaximizeBox = true;
			MinimizeBox = true;
			BackColor = Color.WhiteSmoke;
			BorderColor = Color.Green;
			CaptionBackgroundColor = Color.FromArgb(122, 193, 66);
			CaptionForeColor = Color.White;
			CaptionAlignment = StringAlignment.Center;
			CaptionFont = new Font(SystemFonts.DefaultFont.FontFamily, 11f, FontStyle.Bold);
			lstControlButton = new List<ControlBoxItem>();
		}

		/// <summary>
		/// Setting the current value does nothing. Below major version 6, maximizing a borderless
		/// form, or one with empty Text and no control box, instead resizes and moves it to the
		/// primary screen's working area, so the getter still returns the previous state.
		/// </summary>
		[Browsable(true)]
		public new FormWindowState WindowState
		{
			get
			{
				return base.WindowState;
			}
			set
			{
				if (base.WindowState == value)
				{
					return;
				}
				if (Environment.OSVersion.Version.Major >= 6)
				{
					base.WindowState = value;
					return;
				}
				if (value == FormWindowState.Maximized)
				{
					if (base.FormBorderStyle == FormBorderStyle.None || ("" == Text && !ControlBox))
					{
						base.Size = Screen.PrimaryScreen.WorkingArea.Size;
						base.Location = Screen.PrimaryScreen.WorkingArea.Location;
					}
					else
					{
						base.WindowState = value;
					}
				}
				else
				{
					base.WindowState = value;
				}
			}
		}

		/// <summary>
		/// Only a changed value is stored, and the frame is then repainted so the painted caption
		/// follows it.
		/// </summary>
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				if (!(base.Text == value))
				{
					base.Text = value;
					if (base.IsHandleCreated)
					{
						SendMessage(base.Handle, 133, 1, 0);
					}
				}
			}
		}

		/// <summary>
		/// Uses the base flag on major version 6 or later and the private field otherwise;
		/// MaximizeBox and MinimizeBox split the same way, and the painting and hit-testing code
		/// reads these properties, not the base flags.
		/// </summary>
		public new bool ControlBox
		{
			get
			{
				if (Environment.OSVersion.Version.Major < 6)
				{
					return _ControlBox;
				}
				return base.ControlBox;
			}
			set
			{
				if (Environment.OSVersion.Version.Major >= 6)
				{
					base.ControlBox = value;
				}
				else
				{
					_ControlBox = value;
				}
			}
		}

		public new bool MaximizeBox
		{
			get
			{
				if (Environment.OSVersion.Version.Major < 6)
				{
					return _MaximizeBox;
				}
				return base.MaximizeBox;
			}
			set
			{
				if (Environment.OSVersion.Version.Major >= 6)
				{
					base.MaximizeBox = value;
				}
				else
				{
					_MaximizeBox = value;
				}
			}
		}

		public new bool MinimizeBox
		{
			get
			{
				if (Environment.OSVersion.Version.Major < 6)
				{
					return _MinimizeBox;
				}
				return base.MinimizeBox;
			}
			set
			{
				if (Environment.OSVersion.Version.Major >= 6)
				{
					base.MinimizeBox = value;
				}
				else
				{
					_MinimizeBox = value;
				}
			}
		}

		/// <summary>
		/// From major version 6 on, messages go straight to the base. Below that, two masked
		/// commands of message 274 are dropped while maximized. Every other message first runs
		/// through base.WndProc, and the custom painting and mouse handling come after it, so they
		/// draw over whatever the base drew. A form with FormBorderStyle.None gets no custom
		/// handling.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (Environment.OSVersion.Version.Major >= 6)
			{
				base.WndProc(ref m);
				return;
			}
			if (m.Msg == 274)
			{
				// The low four bits of wParam are masked off before the command codes are
				// compared; the first two cases continue to normal handling unchanged.
				switch (m.WParam.ToInt32() & 0xFFF0)
				{
				case 61472:
					break;
				case 61488:
					break;
				case 61456:
					if (WindowState == FormWindowState.Maximized)
					{
						return;
					}
					break;
				case 61728:
					if (WindowState == FormWindowState.Maximized)
					{
						return;
					}
					break;
				}
			}
			base.WndProc(ref m);
			if (base.FormBorderStyle == FormBorderStyle.None)
			{
				return;
			}
			switch (m.Msg)
			{
			default:
				return;
			// On WM_NCPAINT or WM_NCACTIVATE the frame is repainted in layers: background, caption
			// text, border, then buttons, each drawn over the one before.
			case 133:
			case 134:
			{
				IntPtr windowDC = GetWindowDC(m.HWnd);
				Graphics graphics = Graphics.FromHdc(windowDC);
				DrawCaptionBackground(graphics);
				DrawCationText(graphics);
				DrawFormBoder(graphics);
				DrawControlBox(graphics);
				graphics.Dispose();
				ReleaseDC(m.HWnd, windowDC);
				return;
			}
			case 160:
			{
				// The cursor's screen position minus Left and Top gives a point relative to the
				// window DC's origin; for example, a cursor at (530, 212) on a form at (500, 200)
				// gives (30, 12).
				IntPtr windowDC = GetWindowDC(m.HWnd);
				Graphics graphics = Graphics.FromHdc(windowDC);
				Point pt = Cursor.Position;
				pt.Offset(-base.Left, -base.Top);
				OnNCMouseMove(pt, graphics);
				graphics.Dispose();
				ReleaseDC(m.HWnd, windowDC);
				return;
			}
			case 161:
			{
				// Uses the same window-relative point as the hover case, so click rectangles line
				// up with the drawn buttons.
				Point pt = Cursor.Position;
				pt.Offset(-base.Left, -base.Top);
				OnNCMouseDown(pt);
				return;
			}
			case 163:
				// Toggles between Maximized and Normal only when both ControlBox and MaximizeBox
				// are on; a minimized form goes to Maximized.
				if (ControlBox && MaximizeBox)
				{
					WindowState = ((WindowState != FormWindowState.Maximized) ? FormWindowState.Maximized : FormWindowState.Normal);
				}
				break;
			case 512:
				// Re-sends message 512 to this window as message 160; that handler ignores lParam
				// and reads Cursor.Position instead.
				SendMessage(base.Handle, 160, m.WParam.ToInt32(), m.LParam.ToInt32());
				break;
			// These messages get nothing beyond the base call already made.
			case 162:
			case 174:
			case 175:
				break;
			}
		}

		/// <summary>
		/// Fills a strip as tall as the caption plus the top frame border across the full window
		/// width, with a vertical gradient from CaptionBackgroundColor at the top to BorderColor at
		/// the bottom. OnNCMouseMove repaints button backgrounds with a matching gradient.
		/// </summary>
		private void DrawCaptionBackground(Graphics g)
		{
			int height = SystemInformation.CaptionHeight + SystemInformation.FrameBorderSize.Height;
			Rectangle rectangle = new Rectangle(0, 0, base.Size.Width, height);
			LinearGradientBrush brush = new LinearGradientBrush(rectangle, CaptionBackgroundColor, BorderColor, LinearGradientMode.Vertical);
			g.FillRectangle(brush, rectangle);
			brush.Dispose();
		}

		/// <summary>
		/// Empty or whitespace-only Text draws nothing. The layout box is inset by the frame border
		/// width on each side and spans the caption height, with the text centred vertically and
		/// CaptionAlignment choosing the horizontal position; buttons drawn afterwards cover any
		/// text beneath them.
		/// </summary>
		private void DrawCationText(Graphics g)
		{
			if (Text == null || "" == Text.Trim())
			{
				return;
			}
			Rectangle layoutRectangle = new Rectangle(SystemInformation.FrameBorderSize.Width, SystemInformation.FrameBorderSize.Height, base.Size.Width - SystemInformation.FrameBorderSize.Width * 2, SystemInformation.CaptionHeight);
			SolidBrush solidBrush = new SolidBrush(CaptionForeColor);
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = CaptionAlignment;
			stringFormat.LineAlignment = StringAlignment.Center;
			g.DrawString(Text, CaptionFont, solidBrush, layoutRectangle, stringFormat);
			solidBrush.Dispose();
			stringFormat.Dispose();
		}

		/// <summary>
		/// Fills left, right and bottom frame strips below the caption band with BorderColor; the
		/// caption background already covers the top.
		/// </summary>
		private void DrawFormBoder(Graphics g)
		{
			SolidBrush brush = new SolidBrush(BorderColor);
			int num = SystemInformation.CaptionHeight + SystemInformation.FrameBorderSize.Height;
			Rectangle rect = new Rectangle(0, num, SystemInformation.FrameBorderSize.Width, base.Size.Height - num);
			g.FillRectangle(brush, rect);
			rect = new Rectangle(base.Size.Width - SystemInformation.FrameBorderSize.Width, num, SystemInformation.FrameBorderSize.Width, base.Size.Height - num);
			g.FillRectangle(brush, rect);
			rect = new Rectangle(0, base.Size.Height - SystemInformation.FrameBorderSize.Width, base.Size.Width, SystemInformation.FrameBorderSize.Height);
			g.FillRectangle(brush, rect);
			brush.Dispose();
		}

		/// <summary>
		/// Slots are right-aligned: with n visible items, visible index k is drawn at x = Width -
		/// (n - k) * buttonWidth - borderWidth and y = border height. For example, with width 400,
		/// button width 25, border 4 and three visible items, x is 321, 346 and 371.
		/// </summary>
		private void DrawControlBox(Graphics g)
		{
			Size captionButtonSize = SystemInformation.CaptionButtonSize;
			Size frameBorderSize = SystemInformation.FrameBorderSize;
			if (ControlButtons == null || ControlButtons.Count <= 0)
			{
				return;
			}
			int num = 0;
			// Visible slot count: each of MaxButton, MinButton and CloseButton that is set but
			// hidden by its flags is subtracted once.
			int num2 = ControlButtons.Count - ((MaxButton != null && !(MaximizeBox && ControlBox)) ? 1 : 0);
			num2 = num2 - ((MinButton != null && !(MinimizeBox && ControlBox)) ? 1 : 0);
			num2 = num2 - ((CloseButton != null && !ControlBox) ? 1 : 0);
			for (int i = 0; i < ControlButtons.Count; i++)
			{
				if (MaxButton != null && ControlButtons[i] == MaxButton)
				{
					if (!MaximizeBox || !ControlBox)
					{
						// Continuing here skips the slot increment, so a hidden item takes no slot
						// and later items close the gap.
						continue;
					}
					if (WindowState == FormWindowState.Maximized)
					{
						if (RestoreButtonNormalImage != null)
						{
							g.DrawImage(RestoreButtonNormalImage, base.Width - (num2 - num) * captionButtonSize.Width - frameBorderSize.Width, frameBorderSize.Height, captionButtonSize.Width, captionButtonSize.Height);
						}
					}
					else if (WindowState == FormWindowState.Normal && MaxButtonNormalImage != null)
					{
						g.DrawImage(MaxButtonNormalImage, base.Width - (num2 - num) * captionButtonSize.Width - frameBorderSize.Width, frameBorderSize.Height, captionButtonSize.Width, captionButtonSize.Height);
					}
				}
				else if (MinButton != null && ControlButtons[i] == MinButton)
				{
					if (!MinimizeBox || !ControlBox)
					{
						continue;
					}
					if (ControlButtons[i].NormalImage != null)
					{
						g.DrawImage(ControlButtons[i].NormalImage, base.Width - (num2 - num) * captionButtonSize.Width - frameBorderSize.Width, frameBorderSize.Height, captionButtonSize.Width, captionButtonSize.Height);
					}
				}
				else if (CloseButton != null && ControlButtons[i] == CloseButton)
				{
					if (!ControlBox)
					{
						continue;
					}
					if (ControlButtons[i].NormalImage != null)
					{
						g.DrawImage(ControlButtons[i].NormalImage, base.Width - (num2 - num) * captionButtonSize.Width - frameBorderSize.Width, frameBorderSize.Height, captionButtonSize.Width, captionButtonSize.Height);
					}
				}
				else if (ControlButtons[i].NormalImage != null)
				{
					g.DrawImage(ControlButtons[i].NormalImage, base.Width - (num2 - num) * captionButtonSize.Width - frameBorderSize.Width, frameBorderSize.Height, captionButtonSize.Width, captionButtonSize.Height);
				}
				num++;
			}
		}

		/// <summary>
		/// Ignores points outside the whole button strip, then numbers slots exactly as
		/// DrawControlBox does. Each hit rectangle is one pixel narrower and shorter than its slot,
		/// so the last pixel column and row of a slot hit nothing. A hit on MaxButton, MinButton or
		/// CloseButton first runs the matching virtual handler, and then every hit item gets
		/// PerformClick.
		/// </summary>
		protected void OnNCMouseDown(Point pt)
		{
			if (ControlButtons == null || ControlButtons.Count <= 0)
			{
				return;
			}
			int num = 0;
			int num2 = ControlButtons.Count - ((MaxButton != null && !(MaximizeBox && ControlBox)) ? 1 : 0);
			num2 = num2 - ((MinButton != null && !(MinimizeBox && ControlBox)) ? 1 : 0);
			num2 = num2 - ((CloseButton != null && !ControlBox) ? 1 : 0);
			Size captionButtonSize = SystemInformation.CaptionButtonSize;
			Size frameBorderSize = SystemInformation.FrameBorderSize;
			Rectangle rectangle = new Rectangle(0, 0, captionButtonSize.Width * num2, captionButtonSize.Height);
			rectangle.Offset(new Point(base.Width - frameBorderSize.Width - rectangle.Size.Width, frameBorderSize.Height));
			if (!rectangle.Contains(pt))
			{
				return;
			}
			for (int i = 0; i < ControlButtons.Count; i++)
			{
				// A hidden max, min or close button takes no slot, as in DrawControlBox.
				if ((MaxButton != null && ControlButtons[i] == MaxButton && !(MaximizeBox && ControlBox)) || (MinButton != null && ControlButtons[i] == MinButton && !(MinimizeBox && ControlBox)) || (CloseButton != null && ControlButtons[i] == CloseButton && !ControlBox))
				{
					continue;
				}
				Rectangle rectangle2 = new Rectangle(0, 0, captionButtonSize.Width - 1, captionButtonSize.Height - 1);
				rectangle2.Offset(rectangle.Location);
				rectangle2.Offset(num * captionButtonSize.Width, 0);
				if (rectangle2.Contains(pt))
				{
					if (MaxButton != null && ControlButtons[i] == MaxButton)
					{
						if (!MaximizeBox || !ControlBox)
						{
							continue;
						}
						OnMaxButtonClick(ControlButtons[i]);
					}
					else if (MinButton != null && ControlButtons[i] == MinButton)
					{
						if (!MinimizeBox || !ControlBox)
						{
							continue;
						}
						OnMinButtonClick(ControlButtons[i]);
					}
					else if (CloseButton != null && ControlButtons[i] == CloseButton)
					{
						if (!ControlBox)
						{
							continue;
						}
						OnCloseButtonClick(ControlButtons[i]);
					}
					ControlButtons[i].PerformClick();
				}
				num++;
			}
		}

		/// <summary>
		/// Each item's Tag serves as a hover flag: non-null means it is drawn hovered. A slot is
		/// repainted only when its hover state flips and an image exists for the new state; only
		/// then is the new Tag stored, so a flip without an image is tried again on the next move.
		/// </summary>
		protected void OnNCMouseMove(Point pt, Graphics g)
		{
			if (ControlButtons == null || ControlButtons.Count <= 0)
			{
				return;
			}
			int num = 0;
			int num2 = ControlButtons.Count - ((MaxButton != null && !(MaximizeBox && ControlBox)) ? 1 : 0);
			num2 = num2 - ((MinButton != null && !(MinimizeBox && ControlBox)) ? 1 : 0);
			num2 = num2 - ((CloseButton != null && !ControlBox) ? 1 : 0);
			Size captionButtonSize = SystemInformation.CaptionButtonSize;
			Size frameBorderSize = SystemInformation.FrameBorderSize;
			int captionHeight = SystemInformation.CaptionHeight;
			Rectangle rectangle = new Rectangle(0, 0, captionButtonSize.Width * num2, captionButtonSize.Height);
			rectangle.Offset(new Point(base.Width - frameBorderSize.Width - rectangle.Size.Width, frameBorderSize.Height));
			for (int i = 0; i < ControlButtons.Count; i++)
			{
				Image image = null;
				bool flag = false;
				object tag = ControlButtons[i].Tag;
				// The slot rectangle is one pixel shorter than the button height, while the
				// background repaint below runs from the window top to just above the caption
				// band's bottom edge.
				Rectangle rect = new Rectangle(0, 0, captionButtonSize.Width, captionButtonSize.Height - 1);
				rect.Offset(rectangle.Location);
				rect.Offset(num * captionButtonSize.Width, 0);
				if (!rect.Contains(pt))
				{
					if (ControlButtons[i].Tag != null)
					{
						tag = null;
						flag = true;
					}
				}
				else if (ControlButtons[i].Tag == null)
				{
					// Entering a slot sets Tag to an empty string; only whether it is null
					// matters.
					tag = "";
					flag = true;
				}
				if (MaxButton != null && ControlButtons[i] == MaxButton)
				{
					if (!MaximizeBox || !ControlBox)
					{
						continue;
					}
					if (WindowState == FormWindowState.Maximized)
					{
						image = ((tag == null) ? RestoreButtonNormalImage : RestoreButtonMouseHoverImage);
					}
					else if (WindowState == FormWindowState.Normal)
					{
						image = ((tag == null) ? MaxButtonNormalImage : MaxButtonMouseHoverImage);
					}
				}
				else if (MinButton != null && ControlButtons[i] == MinButton)
				{
					if (!MinimizeBox || !ControlBox)
					{
						continue;
					}
					image = ((tag == null) ? ControlButtons[i].NormalImage : ControlButtons[i].MouseHoverImage);
				}
				else if (CloseButton != null && ControlButtons[i] == CloseButton)
				{
					if (!ControlBox)
					{
						continue;
					}
					image = ((tag == null) ? ControlButtons[i].NormalImage : ControlButtons[i].MouseHoverImage);
				}
				else
				{
					image = ((tag == null) ? ControlButtons[i].NormalImage : ControlButtons[i].MouseHoverImage);
				}
				if (!flag || image == null)
				{
					num++;
					continue;
				}
				Rectangle rect2 = new Rectangle(rect.X, 0, rect.Width, captionHeight + frameBorderSize.Height - 1);
				LinearGradientBrush brush = new LinearGradientBrush(rect2, CaptionBackgroundColor, BorderColor, LinearGradientMode.Vertical);
				g.FillRectangle(brush, rect2);
				brush.Dispose();
				g.DrawImage(image, rect);
				ControlButtons[i].Tag = tag;
				num++;
			}
		}

		/// <summary>
		/// Goes through the overridden WindowState setter, so the working-area resize applies on
		/// older systems.
		/// </summary>
		protected virtual void OnMaxButtonClick(object sender)
		{
			WindowState = ((WindowState != FormWindowState.Maximized) ? FormWindowState.Maximized : FormWindowState.Normal);
		}

		/// <summary>
		/// Runs before the item's PerformClick; an override can replace the closing.
		/// </summary>
		protected virtual void OnCloseButtonClick(ControlBoxItem controlBoxItem)
		{
			Close();
		}

		protected virtual void OnMinButtonClick(ControlBoxItem controlBoxItem)
		{
			WindowState = FormWindowState.Minimized;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer setup, run first by the constructor, which then overrides the box flags set
		/// here; Text keeps this value until it is changed.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(292, 266);
			ControlBox = false;
			MaximizeBox = false;
			MinimizeBox = false;
			base.Name = "FormSkinBase";
			Text = "FormSkinBase";
			ResumeLayout(false);
		}
	}
}
