/*
 * Turns a borderless form into one whose title area is a TitlePanel docked to the top, and keeps
 * the form's Text and the panel's Caption in step in both directions. Text changes are pushed into
 * the panel, and caption changes on the panel are written back to Text. The panel is also passed
 * to FormBase's BindTitleAreaEventHandler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace LorriNo
{
    public class FormWithTitlePanel : FormBase
    {
        protected TitlePanel pnlTitle;

        public FormWithTitlePanel()
        {
            this.BackColor = Color.WhiteSmoke;
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowCustomSizeBorder = true;
            pnlTitle = new TitlePanel();
            pnlTitle.BackColor = Color.FromArgb(122, 193, 67);
            pnlTitle.Caption = this.Text;
            pnlTitle.Dock = System.Windows.Forms.DockStyle.Top;
            pnlTitle.Font = new System.Drawing.Font("Arial", 14F);
            pnlTitle.ForeColor = Color.White;
            pnlTitle.Location = new System.Drawing.Point(0, 0);
            pnlTitle.Name = "pnlTitle";
            pnlTitle.Padding = new System.Windows.Forms.Padding(5, 5, 5, 0);
            pnlTitle.Size = new System.Drawing.Size(300, 50);
            pnlTitle.TabIndex = 0;
            pnlTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // Caption edits on the panel are copied into Text, and OnTextChanged then sets Caption
            // again from Text.
            pnlTitle.CaptionChanged += new System.EventHandler(this.panel1_CaptionChanged);
            this.Controls.Add(this.pnlTitle);
            // Sending the panel to the back of the z-order makes it dock before the other controls
            // present at this point, so it keeps the top edge.
            this.pnlTitle.SendToBack();
            BindTitleAreaEventHandler(pnlTitle, true);
        }

        /// <summary>
        /// The DefaultValue matches the constructor's None, so the designer does not serialize it;
        /// BackColor does the same for WhiteSmoke.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(typeof(FormBorderStyle), "None")]
        public new FormBorderStyle FormBorderStyle
        {
            get
            {
                return base.FormBorderStyle;
            }
            set
            {
                base.FormBorderStyle = value;
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof(Color), "WhiteSmoke")]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }


        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // pnlTitle is null until this constructor body assigns it, so text changes raised
            // earlier are skipped.
            if (this.pnlTitle != null)
                this.pnlTitle.Caption = this.Text;
        }

        private void panel1_CaptionChanged(object sender, EventArgs e)
        {
            this.Text = this.pnlTitle.Caption;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // FormWithTitlePanel
            this.ClientSize = new System.Drawing.Size(300, 300);
            this.Name = "FormWithTitlePanel";
            this.ResumeLayout(false);

        }
    }
}
