using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using LorriNo;
using UserControls;
using Utils;
using Xunit;

namespace OBMEVAN.Tests.LorriNo
{
    public class LorriNoTests
    {
        class TitleForm : FormWithControlBox
        {
            public TitlePanel Title { get { return pnlTitle; } }
            public ControlBoxItem CloseBox { get { return cbiClose; } }
        }

        // Raises OnMouseDown/Move/Up on a control as the pointer would, with the left button held.
        static void Mouse(Control c, string what, int x, int y)
        {
            // The protected handlers are invoked by reflection, bypassing the message loop. x and
            // y are therefore in the control's client coordinates.
            typeof(Control).GetMethod("OnMouse" + what, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        static void Drag(Control c, int x, int y, int dx, int dy)
        {
            Mouse(c, "Down", x, y);
            Mouse(c, "Move", x + dx, y + dy);
            Mouse(c, "Up", x + dx, y + dy);
        }

        [Fact]
        public void TextAndTitleCaptionStayInStep()
        {
            using (TitleForm f = new TitleForm())
            {
                f.Text = "Doors";
                Assert.Equal("Doors", f.Title.Caption);
                f.Title.Caption = "Readers";
                Assert.Equal("Readers", f.Text);
            }
        }

        [Fact]
        public void DraggingBoundTitleMovesWindowUnboundDoesNot()
        {
            using (TitleForm f = new TitleForm())
            {
                f.StartPosition = FormStartPosition.Manual;
                f.Location = new Point(100, 100);
                f.Show();
                Drag(f.Title, 40, 20, 30, 15);
                // (100, 100) moved by (30, 15).
                Assert.Equal(new Point(130, 115), f.Location);
                // Passing false unbinds the title, so the same drag must leave the location alone.
                f.BindTitleAreaEventHandler(f.Title, false);
                Drag(f.Title, 40, 20, 30, 15);
                Assert.Equal(new Point(130, 115), f.Location);
            }
        }

        [Fact]
        public void EdgeDragResizesOnlyWithCustomSizeBorder()
        {
            using (TitleForm f = new TitleForm())
            {
                f.StartPosition = FormStartPosition.Manual;
                f.Bounds = new Rectangle(100, 100, 300, 250);
                f.Show();
                // x = 298 is within the right edge of a 300-wide form, so the width grows by 40 to
                // 340.
                Drag(f, 298, 150, 40, 0);                  // right edge
                Assert.Equal(new Rectangle(100, 100, 340, 250), f.Bounds);
                // x = 2 and y = 249 sit at the left and bottom edges. Left moves 100 → 120, so
                // width 340 → 320, and height 250 → 260.
                Drag(f, 2, 249, 20, 10);                   // bottom-left corner
                Assert.Equal(new Rectangle(120, 100, 320, 260), f.Bounds);
                f.ShowCustomSizeBorder = false;
                // x = 318 is the right edge of the now 320-wide form. With the border off, nothing
                // may change.
                Drag(f, 318, 150, 40, 0);
                Assert.Equal(new Rectangle(120, 100, 320, 260), f.Bounds);
            }
        }

        [Fact]
        public void CloseBoxClosesForm()
        {
            // There is no using block here, because closing must itself dispose the form.
            TitleForm f = new TitleForm();
            bool closed = false;
            f.FormClosed += delegate { closed = true; };
            f.Show();
            Assert.True(f.CloseBox.Visible && f.CloseBox.Right <= f.Title.Width);
            f.CloseBox.PerformClick();
            Assert.True(closed);
            Assert.True(f.IsDisposed);
        }

        class SkinForm : FormSkinBase
        {
            public string Clicked = "";
            public void Press(Point pt) { OnNCMouseDown(pt); }
            protected override void OnMaxButtonClick(object sender) { Clicked += "max"; }
            protected override void OnMinButtonClick(ControlBoxItem item) { Clicked += "min"; }
            protected override void OnCloseButtonClick(ControlBoxItem item) { Clicked += "close"; }
        }

        [Fact]
        public void CaptionButtonClickRunsTheButtonDrawnThere()
        {
            using (SkinForm f = new SkinForm { Width = 300 })
            {
                f.MaxButton = new ControlBoxItem();
                f.MinButton = new ControlBoxItem();
                f.CloseButton = new ControlBoxItem();
                f.ControlButtons.AddRange(new[] { f.MaxButton, f.MinButton, f.CloseButton });
                f.MaximizeBox = false;
                // Drawn right-aligned from x = Width - border - 2 buttons: min, then close.
                Size button = SystemInformation.CaptionButtonSize, border = SystemInformation.FrameBorderSize;
                int left = f.Width - border.Width - 2 * button.Width;
                // Two pixels left of the second button's right end falls inside the close button.
                f.Press(new Point(left + 2 * button.Width - 2, border.Height + 2));
                Assert.Equal("close", f.Clicked);
                // One pixel into the first button falls inside the min button. Clicked
                // accumulates, so this gives "closemin".
                f.Press(new Point(left + 1, border.Height));
                Assert.Equal("closemin", f.Clicked);
            }
        }

        [Fact]
        public void PersianPickerShowsParsesAndClamps()
        {
            using (Form host = new Form())
            {
                DateTimePickerX2 p = new DateTimePickerX2();
                p.CalendarMode = CalendarType.Type_IR;
                // 20 March 2020 is 1 Farvardin 1399 in the Persian calendar.
                p.Value = new DateTime(2020, 3, 20, 8, 30, 0);
                DateTimePickerX2 unset = new DateTimePickerX2 { CalendarMode = CalendarType.Type_IR };
                DateTimePickerX2 time = new DateTimePickerX2 { CalendarMode = CalendarType.Type_IR, Format = DateTimePickerFormat.Time };
                host.Controls.Add(p);
                host.Controls.Add(unset);
                host.Controls.Add(time);
                host.Show();
                Assert.Matches(@"^\d\d:\d\d$", time.Text);      // a time-only picker loads with the time
                Assert.Equal("1399-01-01 08:30", p.Text);
                // An unset picker shows today, as a standard one does; so does text that doesn't parse.
                string today = CalendarTrans.GetDateStr(CalendarType.Type_IR, DateTime.Today);
                Assert.StartsWith(today, unset.Text);
                // Month 13 does not exist, so the text is rejected and the picker keeps showing
                // today.
                unset.Text = "1400-13-01 12:15";
                Assert.StartsWith(today, unset.Text);
                // 1399 is a Persian leap year, so Esfand has a 30th day, which falls on 20 March
                // 2021.
                p.Text = "1399-12-30 00:00";
                Assert.Equal(new DateTime(2021, 3, 20), p.Value);
                Assert.Equal("1399-12-30 00:00", p.Text);
                p.Text = "1400-02-31 00:00";               // a Persian month of 31 days
                Assert.Equal(new DateTime(2021, 5, 21), p.Value);
                // A MaxDate below the value clamps the value down. 1 June 2020 is 12 Khordad 1399.
                p.MaxDate = new DateTime(2020, 6, 1);
                Assert.Equal(new DateTime(2020, 6, 1), p.Value);
                Assert.Equal("1399-03-12 00:00", p.Text);
                // This gives a date in 1921, still allowed until MinDate is raised on the next
                // line.
                p.Text = "1300-01-01 00:00";
                p.MinDate = new DateTime(2020, 1, 1);
                Assert.Equal(new DateTime(2020, 1, 1), p.Value);

                // Leaving an emptied field keeps it empty, in the time format too.
                MaskedTextBox mask = (MaskedTextBox)p.Controls.Find("dateTimePickerIR_Mask", true)[0];
                foreach (DateTimePickerFormat format in new[] { DateTimePickerFormat.Long, DateTimePickerFormat.Time })
                {
                    p.Format = format;
                    mask.Text = "";
                    typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mask, new object[] { EventArgs.Empty });
                    // Only the mask's separators and prompt spaces may remain.
                    Assert.Equal("", mask.Text.Trim(' ', '-', ':'));
                }
            }
        }

        [Fact]
        public void SwitchingToPersianAfterLoadShowsTheSameDate()
        {
            using (Form host = new Form())
            {
                DateTimePickerX2 p = new DateTimePickerX2();
                host.Controls.Add(p);
                host.Show();
                // The value is set after loading in the standard mode, then converted when the
                // mode changes.
                p.Value = new DateTime(2020, 3, 20, 8, 30, 0);
                p.CalendarMode = CalendarType.Type_IR;
                Assert.Equal("1399-01-01 08:30", p.Text);
                Assert.Equal(new DateTime(2020, 3, 20, 8, 30, 0), p.Value);
            }
        }

        [Fact]
        public void EnglishPickerHandsThroughToStandardPicker()
        {
            using (Form host = new Form())
            {
                DateTimePickerX2 p = new DateTimePickerX2();
                host.Controls.Add(p);
                host.Show();
                p.CustomFormat = "yyyy-MM-dd";
                p.Format = DateTimePickerFormat.Custom;
                p.Value = new DateTime(2020, 3, 20);
                Assert.Equal("2020-03-20", p.Text);
                p.MaxDate = new DateTime(2020, 3, 1);
                Assert.Equal(new DateTime(2020, 3, 1), p.Value);
            }
        }

        [Fact]
        public void FormXOpensCentredWithItsIcon()
        {
            using (FormX f = new FormX())
            {
                f.Show();
                Rectangle screen = Screen.FromControl(f).WorkingArea;
                // Integer centring: for example, a 1920-wide working area and a 300-wide form give
                // Left = area left + 810.
                Assert.Equal(screen.Left + (screen.Width - f.Width) / 2, f.Left);
                Assert.Equal(screen.Top + (screen.Height - f.Height) / 2, f.Top);
                // The resource's blank placeholder, not the runtime's default icon.
                Assert.Equal(0, f.Icon.ToBitmap().GetPixel(8, 8).A);
            }
        }
    }
}
