/*
 * Wraps two date editors in one control: a standard DateTimePicker for the Type_EN and Type_ZH
 * modes and, for Type_IR, a panel holding a masked text box and a check box. Only one of the two
 * is visible at a time. Each public property branches on calendarMode to read from the editor in
 * use, while most setters write to both, so a later change of CalendarMode finds them in step. The
 * Iranian editor keeps its own minDate, maxDate and format_IR, and its text is turned into a
 * DateTime through CalendarTrans on every read of Value. Changes from either editor reach
 * subscribers of ValueChanged. Load runs SwichCalendar, then writes Value back to itself so both
 * editors show the same date.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Utils;

namespace UserControls
{
    /// <summary>
    /// A fixed-size composite control: InitializeComponent sets MinimumSize and MaximumSize to 103
    /// by 21 and 103 by 22, and the MaximumSize setter never lets a maximum go below the minimum.
    /// </summary>
    public class DateTimePickerX2 : UserControlX
    {
        /// <summary>
        /// Shown outside Type_IR; its MinDate, MaxDate and Value also take part in every Value
        /// write, whatever the mode.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dateTimePickerEN;
        /// <summary>
        /// Editable text of the Iranian editor; SwichFormat picks its Mask from format_IR, and
        /// Value parses its Text on each read.
        /// </summary>
        private MaskedTextBoxX dateTimePickerIR_Mask;
        /// <summary>
        /// Shown only while ShowCheckBox is true; while shown, its state enables or disables the
        /// mask.
        /// </summary>
        private CheckBoxX dateTimePickerIR_Check;
        /// <summary>
        /// Container for the check box and the mask; SwichCalendar makes it visible exactly when
        /// dateTimePickerEN is hidden.
        /// </summary>
        private PanelX dateTimePickerIR;

        /// <summary>
        /// Selects the mask pattern and the parse and print routines used for the Iranian text; it
        /// is set through Format, which gives the standard picker the same format.
        /// </summary>
        private DateTimePickerFormat format_IR = DateTimePickerFormat.Long;  // for iranian calendar

        private string dateTimeFormatShort_IR = "yyyy-MM-dd";
        /// <summary>
        /// Combined pattern; with the defaults it yields "yyyy-MM-dd HH:mm", which CustomFormat
        /// returns for Long and Custom in Type_IR.
        /// </summary>
        private string dateTimeFormat_IR { get { return dateTimeFormatShort_IR + " " + timeFormat_IR; } }
        private string maskDateShort_IR = "0000-00-00";
        /// <summary>
        /// Mask for Long and Custom; with the defaults it is "0000-00-00 00:00", the same mask
        /// InitializeComponent sets at start.
        /// </summary>
        private string maskDate_IR { get { return maskDateShort_IR + " " + maskTime_IR; } }

        private string timeFormat_IR = "HH:mm";
        string maskTime_IR = "00:00";

        /// <summary>
        /// Bounds kept only for the Iranian editor; the Value setter clamps the masked text to
        /// them, and the Type_IR branches of MinDate and MaxDate keep minDate no greater than
        /// maxDate.
        /// </summary>
        private DateTime minDate = DateTime.MinValue;   //for Iranian calendar
        private DateTime maxDate = DateTime.MaxValue;   //for iranian calendar

        public DateTimePickerX2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// SwichCalendar sizes the visible editor from the control's Width, so it runs once the
        /// control is loaded; writing Value to itself then reads the date in the current mode and
        /// rewrites both editors from it.
        /// </summary>
        private void DateTimePickerX_Load(object sender, EventArgs e)
        {
            SwichCalendar();
            this.Value = Value;
        }

        /// <summary>
        /// Shows one editor and hides the other, then stretches the shown one to the control width
        /// less its left offset and 2 pixels; with Width 103 and Left 0 the editor becomes 101
        /// wide. Both branches fix the mask culture to en-US, so the ':' in the time mask uses the
        /// en-US time separator rather than the current culture's.
        /// </summary>
        private void SwichCalendar()
        {
            switch (calendarMode)
            {
                case CalendarType.Type_IR:
                    this.dateTimePickerIR.Visible = true;
                    this.dateTimePickerEN.Visible = false;
                    this.dateTimePickerIR_Mask.Culture = CultureInfo.GetCultureInfo("en-US");
                    this.dateTimePickerIR.Width = this.Width - this.dateTimePickerIR.Left - 2;
                    break;

                case CalendarType.Type_EN:
                case CalendarType.Type_ZH:
                default:
                    this.dateTimePickerIR.Visible = false;
                    this.dateTimePickerEN.Visible = true;
                    this.dateTimePickerIR_Mask.Culture = CultureInfo.GetCultureInfo("en-US");
                    this.dateTimePickerEN.Width = this.Width - this.dateTimePickerEN.Left - 2;
                    break;
            }
        }

        /// <summary>
        /// Type_EN is the default, so a new control shows the standard picker until CalendarMode is
        /// set.
        /// </summary>
        CalendarType calendarMode = CalendarType.Type_EN;
        public CalendarType CalendarMode
        {
            get { return this.calendarMode; }
            // The date is read in the old mode and written again in the new one, so the mask
            // never keeps text of the other calendar.
            set
            {
                DateTime date = Value;
                this.calendarMode = value;
                SwichCalendar();
                Value = date;
            }
        }

        /// <summary>
        /// At design time the getter reports DateTime.MaxValue and the setter ignores the value, so
        /// the designer stores no limit.
        /// </summary>
        public DateTime MaxDate
        {
            get
            {
                if (IsDesignMode()) return DateTime.MaxValue;

                switch (this.calendarMode)
                {
                    case CalendarType.Type_IR:
                        return this.maxDate;

                    case CalendarType.Type_EN:
                    case CalendarType.Type_ZH:
                    default:
                        return this.dateTimePickerEN.MaxDate;
                }
            }
            set
            {
                if (IsDesignMode()) return;

                switch (this.calendarMode)
                {
                    // A new maximum below minDate is raised to minDate, and the current date is
                    // pulled down to the new limit if it lies past it.
                    case CalendarType.Type_IR:
                        if (value < minDate)
                            value = minDate;

                        this.maxDate = value;

                        if (Value > maxDate) Value = maxDate;
                        break;

                    case CalendarType.Type_EN:
                    case CalendarType.Type_ZH:
                    // The standard picker's MaxDate accepts nothing later than 9998-12-31, its
                    // DateTimePicker.MaximumDateTime, so larger values are capped before
                    // assignment.
                    default: if (value > new DateTime(9998, 12, 31))
                            value = new DateTime(9998, 12, 31);
                        this.dateTimePickerEN.MaxDate = value;
                        break;
                }
            }
        }

        public DateTime MinDate
        {
            get
            {
                if (IsDesignMode()) return DateTime.MinValue;

                switch (this.calendarMode)
                {
                    case CalendarType.Type_IR:
                        return this.minDate;

                    case CalendarType.Type_EN:
                    case CalendarType.Type_ZH:
                    default:
                        return this.dateTimePickerEN.MinDate;
                }
            }
            set
            {
                if (IsDesignMode()) return;

                switch (this.calendarMode)
                {
                    // Mirror of MaxDate: a minimum above maxDate is lowered to maxDate, and a
                    // current date earlier than the new minimum is raised to it.
                    case CalendarType.Type_IR:
                        if (value > maxDate)
                            value = maxDate;

                        this.minDate = value;
                        if (Value < minDate) Value = minDate;

                        break;

                    case CalendarType.Type_EN:
                    case CalendarType.Type_ZH:
                    default:
                        this.dateTimePickerEN.MinDate = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Backing delegate for ValueChanged; both editors' change handlers invoke it, so
        /// subscribers hear from whichever editor changes.
        /// </summary>
        System.EventHandler valueChanged;
        /// <summary>
        /// Reads from the editor that matches calendarMode but writes to both, so switching modes
        /// later finds the same date in each.
        /// </summary>
        public DateTime Value
        {
            get
            {
                switch (this.calendarMode)
                {
                    case CalendarType.Type_IR:
                        DateTime miladi;
                        // The parse follows format_IR, matching the shape in which the setter
                        // wrote the text: date only, time only, or date and time.
                        switch (format_IR)
                        {
                            case DateTimePickerFormat.Short:
                                CalendarTrans.ParseDate(this.calendarMode, this.dateTimePickerIR_Mask.Text, out miladi);
                                break;

                            case DateTimePickerFormat.Time:
                                // A time-only string parses to today's date at that time; text
                                // that does not parse gives the current time.
                                if (!DateTime.TryParse(this.dateTimePickerIR_Mask.Text, out miladi)) miladi = DateTime.Now;
                                break;

                            case DateTimePickerFormat.Custom:
                            case DateTimePickerFormat.Long:
                            default:
                                CalendarTrans.ParseDateTime(this.calendarMode, this.dateTimePickerIR_Mask.Text, out miladi);
                                break;

                        }
                        return miladi;

                    case CalendarType.Type_EN:
                        return this.dateTimePickerEN.Value;

                    case CalendarType.Type_ZH:
                    default:
                        return this.dateTimePickerEN.Value;
                }
            }
            set
            {

                // The incoming value is saved because the clamp to minDate and maxDate applies
                // only to the masked text; the standard picker is afterwards clamped against its
                // own limits instead. So a value a week past maxDate leaves the mask at maxDate
                // while the picker takes the full value if its own MaxDate allows it.
                DateTime rawValue = value;

                if (value > maxDate)
                    value = maxDate;

                if (value < minDate)
                    value = minDate;

                // The text is written in the same shape the getter parses back; in Time format
                // only hours and minutes are printed, so seconds do not survive a round trip.
                switch (format_IR)
                {
                    case DateTimePickerFormat.Long:
                        this.dateTimePickerIR_Mask.Text = CalendarTrans.GetDateTimeStr(this.calendarMode, value);
                        break;

                    case DateTimePickerFormat.Short:
                        this.dateTimePickerIR_Mask.Text = CalendarTrans.GetDateStr(this.calendarMode, value);
                        break;

                    case DateTimePickerFormat.Time:
                        this.dateTimePickerIR_Mask.Text = value.ToString(this.timeFormat_IR);
                        break;

                    case DateTimePickerFormat.Custom:
                        this.dateTimePickerIR_Mask.Text = CalendarTrans.GetDateTimeStr(this.calendarMode, value);
                        break;
                }

                value = rawValue;

                // DateTimePicker.Value throws for a value outside MinDate..MaxDate, so the value
                // is clamped to the picker's own range first.
                if (value > this.dateTimePickerEN.MaxDate)
                    value = this.dateTimePickerEN.MaxDate;

                if (value < this.dateTimePickerEN.MinDate)
                    value = this.dateTimePickerEN.MinDate;

                // The mask's TextChanged above and this picker's ValueChanged are both forwarded
                // to valueChanged, so one write can notify subscribers twice.
                this.dateTimePickerEN.Value = value;
            }
        }

        /// <summary>
        /// At design time the getter returns the current time and the setter does nothing, so the
        /// designer neither shows nor stores a fixed text.
        /// </summary>
        public override string Text
        {
            get
            {
                if (IsDesignMode()) return DateTime.Now.ToString();
                switch (this.calendarMode)
                {
                    case CalendarType.Type_IR:
                        return this.dateTimePickerIR_Mask.Text;

                    case CalendarType.Type_EN:
                        return this.dateTimePickerEN.Text;

                    case CalendarType.Type_ZH:
                    default:
                        return this.dateTimePickerEN.Text;
                }
            }
            set
            {
                if (IsDesignMode()) return;

                switch (this.calendarMode)
                {
                    // In Type_IR the string is parsed the same way Value's getter parses the mask,
                    // clamped to minDate and maxDate, and passed to Value, which rewrites the mask
                    // in its normal form and updates the standard picker too; the other modes hand
                    // the string straight to the standard picker.
                    case CalendarType.Type_IR:
                        DateTime miladi;

                        switch (format_IR)
                        {
                            case DateTimePickerFormat.Short:
                                CalendarTrans.ParseDate(this.calendarMode, value, out miladi);
                                break;

                            case DateTimePickerFormat.Time:
                                if (!DateTime.TryParse(value, out miladi)) miladi = DateTime.Now;
                                break;

                            case DateTimePickerFormat.Custom:
                            case DateTimePickerFormat.Long:
                            default:
                                CalendarTrans.ParseDateTime(this.calendarMode, value, out miladi);
                                break;
                        }

                        if (miladi > maxDate)
                            miladi = maxDate;

                        if (miladi < minDate)
                            miladi = minDate;

                        Value = miladi;
                        break;

                    case CalendarType.Type_EN:
                        this.dateTimePickerEN.Text = value;
                        break;

                    case CalendarType.Type_ZH:
                    default:
                        this.dateTimePickerEN.Text = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Kept apart from the standard picker's own ShowCheckBox, because it alone drives the
        /// visibility of the Iranian check box.
        /// </summary>
        bool showCheckBox = false;
        public bool ShowCheckBox
        {
            get
            {
                switch (this.calendarMode)
                {
                    case CalendarType.Type_IR:
                        return this.showCheckBox;

                    case CalendarType.Type_EN:
                    case CalendarType.Type_ZH:
                    default:
                        return this.dateTimePickerEN.ShowCheckBox;
                }
            }
            // Lays out the Iranian panel: with the box shown, the mask starts 3 pixels right of it
            // and is enabled only while the box is checked; without it, the mask moves to the
            // box's left edge and is always enabled. In both cases it fills the control width less
            // 1 pixel: a box at Left 1 and 16 wide gives the mask Left 20 and, at Width 103, width
            // 82.
            set
            {
                this.showCheckBox = value;

                if (this.showCheckBox)
                {
                    this.dateTimePickerIR_Mask.Enabled = this.dateTimePickerIR_Check.Checked;
                    this.dateTimePickerIR_Check.Visible = true;
                    this.dateTimePickerIR_Mask.Left = this.dateTimePickerIR_Check.Left + this.dateTimePickerIR_Check.Width + 3;
                    this.dateTimePickerIR_Mask.Width = this.Width - this.dateTimePickerIR_Mask.Left - 1;
                }
                else
                {
                    this.dateTimePickerIR_Mask.Enabled = true;
                    this.dateTimePickerIR_Check.Visible = false;
                    this.dateTimePickerIR_Mask.Left = this.dateTimePickerIR_Check.Left;
                    this.dateTimePickerIR_Mask.Width = this.Width - this.dateTimePickerIR_Mask.Left - 1;
                }
                this.dateTimePickerEN.ShowCheckBox = value;
            }
        }

        public bool Checked
        {
            get
            {
                switch (this.calendarMode)
                {
                    case CalendarType.Type_IR:
                        return this.dateTimePickerIR_Check.Checked;

                    case CalendarType.Type_EN:
                        return this.dateTimePickerEN.Checked;

                    case CalendarType.Type_ZH:
                    default:
                        return this.dateTimePickerEN.Checked;
                }
            }
            // Both editors take the state, so it survives a change of CalendarMode.
            set
            {
                this.dateTimePickerIR_Check.Checked = value;
                this.dateTimePickerEN.Checked = value;
            }
        }

        /// <summary>
        /// In Type_IR the getter reports the pattern matching format_IR; the setter reaches only
        /// the standard picker.
        /// </summary>
        public string CustomFormat
        {
            get
            {
                switch (this.calendarMode)
                {
                    case CalendarType.Type_IR:
                        switch (this.format_IR)
                        {
                            case DateTimePickerFormat.Short:
                                return this.dateTimeFormatShort_IR;

                            case DateTimePickerFormat.Time:
                                return this.timeFormat_IR;

                            case DateTimePickerFormat.Long:
                            case DateTimePickerFormat.Custom:
                            default:
                                return this.dateTimeFormat_IR;
                        }

                    case CalendarType.Type_EN:
                        return this.dateTimePickerEN.CustomFormat;

                    case CalendarType.Type_ZH:
                    default:
                        return this.dateTimePickerEN.CustomFormat;
                }
            }
            set
            {
                this.dateTimePickerEN.CustomFormat = value;
            }
        }

        /// <summary>
        /// Keeps the mask in step with format_IR, and Format calls it after each change; Long and
        /// Custom share the date-and-time mask.
        /// </summary>
        private void SwichFormat()
        {
            switch (format_IR)
            {
                case DateTimePickerFormat.Short:
                    dateTimePickerIR_Mask.Mask = maskDateShort_IR;
                    break;

                case DateTimePickerFormat.Time:
                    dateTimePickerIR_Mask.Mask = maskTime_IR;
                    break;

                case DateTimePickerFormat.Long:
                case DateTimePickerFormat.Custom:
                default:
                    dateTimePickerIR_Mask.Mask = maskDate_IR;
                    break;
            }
        }

        public DateTimePickerFormat Format
        {
            get
            {
                switch (this.calendarMode)
                {
                    case CalendarType.Type_IR:
                        return this.format_IR;

                    case CalendarType.Type_EN:
                        return this.dateTimePickerEN.Format;

                    case CalendarType.Type_ZH:
                    default:
                        return this.dateTimePickerEN.Format;
                }
            }
            // The same format goes to both editors, so format_IR and the standard picker's Format
            // stay equal across mode changes.
            set
            {
                this.format_IR = value;
                SwichFormat();

                this.dateTimePickerEN.Format = value;
            }
        }

        /// <summary>
        /// The Iranian editor has no up-down mode, so in Type_IR the getter reports false and the
        /// setter leaves the standard picker unchanged as well.
        /// </summary>
        public bool ShowUpDown
        {
            get
            {
                switch (this.calendarMode)
                {
                    case CalendarType.Type_IR:
                        return false;

                    case CalendarType.Type_EN:
                    case CalendarType.Type_ZH:
                    default:
                        return this.dateTimePickerEN.ShowUpDown;
                }
            }
            set
            {
                switch (this.calendarMode)
                {
                    case CalendarType.Type_IR:
                        break;

                    case CalendarType.Type_EN:
                    case CalendarType.Type_ZH:
                    default:
                        this.dateTimePickerEN.ShowUpDown = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Overrides only the getter and adds attributes that expose AutoSize to the designer and
        /// the property grid; the base setter still applies.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public override bool AutoSize
        {
            get { return base.AutoSize; }
        }

        public override Size MinimumSize
        {
            get { return base.MinimumSize; }
        }

        /// <summary>
        /// An empty size is ignored and the existing maximum stays; otherwise each dimension is
        /// raised to at least the minimum, so with MinimumSize 103 by 21 a request of 90 by 30
        /// becomes 103 by 30.
        /// </summary>
        public override Size MaximumSize
        {
            get { return base.MaximumSize; }
            set
            {
                if (value.IsEmpty) return;
                if (value.Width < MinimumSize.Width)
                    value.Width = MinimumSize.Width;

                if (value.Height < MinimumSize.Height)
                    value.Height = MinimumSize.Height;

                base.MaximumSize = value;
            }
        }

        /// <summary>
        /// Splits a Gregorian DateTime into the year, month and day that PersianCalendar assigns to
        /// it.
        /// </summary>
        void ChristianToHejri(DateTime date, out int aYear, out int aMonth, out int aDay)
        {
            System.Globalization.PersianCalendar pc = new System.Globalization.PersianCalendar();
            aYear = pc.GetYear(date);
            aMonth = pc.GetMonth(date);
            aDay = pc.GetDayOfMonth(date);
        }

        /// <summary>
        /// Handlers are combined or removed inside a compare-exchange loop: if another thread
        /// changed valueChanged between the read and the swap, the loop rereads and retries, so no
        /// concurrent add or remove is lost.
        /// </summary>
        public event EventHandler ValueChanged
        {
            add
            {
                EventHandler handler2;
                EventHandler current = this.valueChanged;
                do
                {
                    handler2 = current;
                    EventHandler handler3 = (EventHandler)System.Delegate.Combine(handler2, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.valueChanged, handler3, handler2);
                }
                while (current != handler2);
            }
            remove
            {
                EventHandler handler2;
                EventHandler current = this.valueChanged;
                do
                {
                    handler2 = current;
                    EventHandler handler3 = (EventHandler)System.Delegate.Remove(handler2, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.valueChanged, handler3, handler2);
                }
                while (current != handler2);
            }
        }

        private void InitializeComponent()
        {
            this.dateTimePickerIR_Mask = new UserControls.MaskedTextBoxX();
            this.dateTimePickerEN = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerIR_Check = new UserControls.CheckBoxX();
            this.dateTimePickerIR = new UserControls.PanelX();
            this.dateTimePickerIR.SuspendLayout();
            this.SuspendLayout();
            // 
            // dateTimePickerIR_Mask
            // 
            this.dateTimePickerIR_Mask.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerIR_Mask.Location = new System.Drawing.Point(20, 0);
            this.dateTimePickerIR_Mask.Margin = new System.Windows.Forms.Padding(0);
            this.dateTimePickerIR_Mask.Mask = "0000-00-00 00:00";
            this.dateTimePickerIR_Mask.Name = "dateTimePickerIR_Mask";
            this.dateTimePickerIR_Mask.Size = new System.Drawing.Size(82, 21);
            this.dateTimePickerIR_Mask.TabIndex = 0;
            this.dateTimePickerIR_Mask.ValidatingType = typeof(DateTime);
            this.dateTimePickerIR_Mask.TextChanged += new System.EventHandler(this.dateTimePickerIR_Mask_TextChanged);
            this.dateTimePickerIR_Mask.Leave += new System.EventHandler(this.dateTimePickerIR_Mask_Leave);
            // 
            // dateTimePickerEN
            // 
            this.dateTimePickerEN.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerEN.Location = new System.Drawing.Point(0, 0);
            this.dateTimePickerEN.Margin = new System.Windows.Forms.Padding(0);
            this.dateTimePickerEN.Name = "dateTimePickerEN";
            this.dateTimePickerEN.Size = new System.Drawing.Size(102, 21);
            this.dateTimePickerEN.TabIndex = 1;
            this.dateTimePickerEN.ValueChanged += new System.EventHandler(this.dateTimePickerEN_ValueChanged);
            // 
            // dateTimePickerIR_Check
            // 
            this.dateTimePickerIR_Check.Checked = true;
            this.dateTimePickerIR_Check.CheckState = System.Windows.Forms.CheckState.Checked;
            this.dateTimePickerIR_Check.Location = new System.Drawing.Point(1, 3);
            this.dateTimePickerIR_Check.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.dateTimePickerIR_Check.Name = "dateTimePickerIR_Check";
            this.dateTimePickerIR_Check.Size = new System.Drawing.Size(16, 16);
            this.dateTimePickerIR_Check.TabIndex = 2;
            this.dateTimePickerIR_Check.UseVisualStyleBackColor = true;
            this.dateTimePickerIR_Check.CheckedChanged += new System.EventHandler(this.dateTimePickerIR_Check_CheckedChanged);
            // 
            // dateTimePickerIR
            // 
            this.dateTimePickerIR.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerIR.BackColor = System.Drawing.Color.Transparent;
            this.dateTimePickerIR.Controls.Add(this.dateTimePickerIR_Check);
            this.dateTimePickerIR.Controls.Add(this.dateTimePickerIR_Mask);
            this.dateTimePickerIR.Location = new System.Drawing.Point(0, 0);
            this.dateTimePickerIR.Margin = new System.Windows.Forms.Padding(0);
            this.dateTimePickerIR.Name = "dateTimePickerIR";
            this.dateTimePickerIR.Size = new System.Drawing.Size(102, 22);
            this.dateTimePickerIR.TabIndex = 3;
            this.dateTimePickerIR.Visible = false;
            // 
            // DateTimePickerX2
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.dateTimePickerEN);
            this.Controls.Add(this.dateTimePickerIR);
            this.MaximumSize = new System.Drawing.Size(103, 22);
            this.MinimumSize = new System.Drawing.Size(103, 21);
            this.Name = "DateTimePickerX2";
            this.Size = new System.Drawing.Size(103, 22);
            this.Load += new System.EventHandler(this.DateTimePickerX_Load);
            this.dateTimePickerIR.ResumeLayout(false);
            this.dateTimePickerIR.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Reports design time if any of three checks holds: a designer host service is available,
        /// the license manager is in design-time mode, or the current process is named devenv.
        /// Several properties above use it to return fixed values and skip their setters.
        /// </summary>
        private bool IsDesignMode()
        {
            if ((GetService(typeof(System.ComponentModel.Design.IDesignerHost)) != null) ||
            (LicenseManager.UsageMode == LicenseUsageMode.Designtime) ||
            (System.Diagnostics.Process.GetCurrentProcess().ProcessName.ToLowerInvariant() == "devenv"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The box's state gates the mask only while the box is shown; otherwise the mask keeps the
        /// enabled state ShowCheckBox gave it.
        /// </summary>
        private void dateTimePickerIR_Check_CheckedChanged(object sender, EventArgs e)
        {
            if (this.showCheckBox)
                this.dateTimePickerIR_Mask.Enabled = this.dateTimePickerIR_Check.Checked;
        }

        /// <summary>
        /// The inner picker, not this composite control, is passed on as sender.
        /// </summary>
        private void dateTimePickerEN_ValueChanged(object sender, EventArgs e)
        {
            if (this.valueChanged != null)
            {
                this.valueChanged(sender, e);
            }
        }

        /// <summary>
        /// Fires on each edit of the mask text as well as on Value writes, so handlers can run
        /// while the entry is still incomplete.
        /// </summary>
        private void dateTimePickerIR_Mask_TextChanged(object sender, EventArgs e)
        {
            if (this.valueChanged != null)
            {
                this.valueChanged(sender, e);
            }
        }

        /// <summary>
        /// Writing the text back through Text parses, clamps and reformats it by way of Value when
        /// the field loses focus.
        /// </summary>
        private void dateTimePickerIR_Mask_Leave(object sender, EventArgs e)
        {
            // An emptied field still holds the mask's literals, so emptiness is no digit entered.
            if (this.dateTimePickerIR_Mask.MaskedTextProvider.AssignedEditPositionCount > 0 && this.calendarMode == CalendarType.Type_IR)
                this.Text = this.dateTimePickerIR_Mask.Text;
        }
    }
}
