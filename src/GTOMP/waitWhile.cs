using System.Drawing;
using System.Windows.Forms;

namespace GTOMP
{
    /// <summary>
    /// A small window that shows a message while a long task runs.
    /// </summary>
    public class waitWhile : Form
    {
        public waitWhile(string message)
        {
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Text = message;
            Controls.Add(label);
            ClientSize = new Size(300, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "GTOMP";
        }
    }
}
