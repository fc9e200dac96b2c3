// Stand-in for DevExpress.XtraEditors.TextEdit: only the members LoginNew.Designer.cs uses, on a
// plain WinForms TextBox. Properties.PasswordChar masks the text; AutoHeight false lets the
// designer's height stand; the other Properties are kept and not drawn.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit(this);
        }

        public RepositoryItemTextEdit Properties { get; private set; }

        public object EditValue
        {
            get { return Text; }
            set { Text = value == null ? "" : value.ToString(); }
        }
    }

    public class RepositoryItemTextEdit : ISupportInitialize
    {
        private readonly TextEdit owner;

        public RepositoryItemTextEdit(TextEdit owner)
        {
            this.owner = owner;
        }

        public bool AutoHeight
        {
            get { return owner.AutoSize; }
            set { owner.AutoSize = value; }
        }

        public char PasswordChar
        {
            get { return owner.PasswordChar; }
            set { owner.PasswordChar = value; }
        }

        public Image ContextImage { get; set; }

        public string NullValuePrompt { get; set; }

        public bool NullValuePromptShowForEmptyValue { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>
    /// Stand-in for DevExpress.XtraEditors.LabelControl: a Label whose Appearance.ForeColor is its
    /// ForeColor.
    /// </summary>
    public class LabelControl : Label
    {
        public LabelControl()
        {
            Appearance = new AppearanceObject(this);
        }

        public AppearanceObject Appearance { get; private set; }
    }

    public class AppearanceObject
    {
        private readonly Control owner;

        public AppearanceObject(Control owner)
        {
            this.owner = owner;
        }

        public Color ForeColor
        {
            get { return owner.ForeColor; }
            set { owner.ForeColor = value; }
        }
    }
}
