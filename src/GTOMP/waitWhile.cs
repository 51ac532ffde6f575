using System.Drawing;
using System.Windows.Forms;

namespace GTOMP
{
    /// <summary>
    /// A small window that shows a message while a long task runs. The form paints the message
    /// itself, so a Refresh shows it before the task blocks the UI thread.
    /// </summary>
    public class waitWhile : Form
    {
        private string message;

        public waitWhile(string message)
        {
            this.message = message;
            ClientSize = new Size(300, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "GTOMP";
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, message, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
