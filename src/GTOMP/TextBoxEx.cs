using System;
using System.Drawing;
using System.Windows.Forms;

namespace GTOMP
{
    /// <summary>
    /// A TextBox that shows its Placeholder text greyed while it is empty.
    /// </summary>
    public class TextBoxEx : TextBox
    {
        private Label placeholderLabel = new Label();

        public TextBoxEx()
        {
            placeholderLabel.AutoSize = true;
            placeholderLabel.ForeColor = SystemColors.GrayText;
            placeholderLabel.BackColor = Color.Transparent;
            placeholderLabel.Location = new Point(1, 1);
            placeholderLabel.MouseDown += new MouseEventHandler(placeholderLabel_MouseDown);
            Controls.Add(placeholderLabel);
        }

        public string Placeholder
        {
            get { return placeholderLabel.Text; }
            set { placeholderLabel.Text = value; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            placeholderLabel.Visible = TextLength == 0;
            base.OnTextChanged(e);
        }

        // A click on the greyed text goes to the box itself, and a right click opens its menu.
        private void placeholderLabel_MouseDown(object sender, MouseEventArgs e)
        {
            Focus();
            if (e.Button == MouseButtons.Right && ContextMenu != null)
            {
                ContextMenu.Show(this, e.Location);
            }
        }
    }
}
