using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using GTPacker;
using JaltaNex;
using QuaretiaUSBCOM;

namespace GTOMP
{
    /// <summary>
    /// Memory Switches dialog: the model's 64 memory switches (00h-3Fh) with their captions and
    /// values. Send writes the switches that differ from their default to the module, Save writes
    /// the same commands as a MACRO .dat file. The model's data comes from GTElement.txt (Element
    /// records) and GTMemorySwitch.txt (memorySwitchList records) beside the program.
    /// </summary>
    public class memSw : Form
    {
        public string saveFileName;
        private string port;
        private int bps;
        private GTModule GT;
        private Element element;
        private memorySwitchList switchList;
        private int[] values = new int[64];
        private bool japanese;
        private DataGridView grid;
        private ComboBox comboBoxValue;
        private Button buttonSend;
        private Button buttonSave;
        private Button buttonClose;

        /// <param name="sendEnabled">Whether the Send button is available.</param>
        public memSw(bool japanese, string model, string port, int bps, bool sendEnabled)
        {
            this.japanese = japanese;
            this.port = port;
            this.bps = bps;
            GT = new GTModule(model);
            string folder = Path.GetDirectoryName(typeof(memSw).Assembly.Location);
            foreach (string line in File.ReadAllLines(Path.Combine(folder, "GTElement.txt"), Encoding.UTF8))
                if (line.StartsWith(model + ","))
                    element = new Element(line);
            foreach (string line in File.ReadAllLines(Path.Combine(folder, "GTMemorySwitch.txt"), Encoding.UTF8))
                if (line.StartsWith(model + "\t"))
                    switchList = new memorySwitchList(line);
            Array.Copy(element.MSWDefault, values, 64);
            InitializeComponent();
            buttonSend.Enabled = sendEnabled;
        }

        private void InitializeComponent()
        {
            this.grid = new DataGridView();
            this.comboBoxValue = new ComboBox();
            this.buttonSend = new Button();
            this.buttonSave = new Button();
            this.buttonClose = new Button();
            Panel panel = new Panel();
            this.grid.Dock = DockStyle.Fill;
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.RowHeadersVisible = false;
            this.grid.ReadOnly = true;
            this.grid.MultiSelect = false;
            this.grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grid.SelectionChanged += new EventHandler(this.grid_SelectionChanged);
            this.grid.Columns.Add("SW", "SW");
            this.grid.Columns.Add("Caption", "Caption");
            this.grid.Columns.Add("Value", "Value");
            this.grid.Columns[0].Width = 50;
            this.grid.Columns[1].Width = 200;
            this.grid.Columns[2].Width = 200;
            panel.Dock = DockStyle.Bottom;
            panel.Height = 44;
            this.comboBoxValue.Location = new Point(10, 12);
            this.comboBoxValue.Width = 190;
            this.comboBoxValue.TextChanged += new EventHandler(this.comboBoxValue_TextChanged);
            this.buttonSend.Location = new Point(215, 8);
            this.buttonSend.Size = new Size(75, 28);
            this.buttonSend.Click += new EventHandler(this.buttonSend_Click);
            this.buttonSave.Location = new Point(300, 8);
            this.buttonSave.Size = new Size(75, 28);
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            this.buttonClose.Location = new Point(385, 8);
            this.buttonClose.Size = new Size(75, 28);
            this.buttonClose.DialogResult = DialogResult.Cancel;
            panel.Controls.Add(this.comboBoxValue);
            panel.Controls.Add(this.buttonSend);
            panel.Controls.Add(this.buttonSave);
            panel.Controls.Add(this.buttonClose);
            this.Controls.Add(this.grid);
            this.Controls.Add(panel);
            this.CancelButton = this.buttonClose;
            this.ClientSize = new Size(480, 560);
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Shows the switches in the given language. Returns DialogResult.Retry after a Save, with
        /// the file's path in saveFileName.
        /// </summary>
        public DialogResult ShowDialog(bool japanese)
        {
            this.japanese = japanese;
            this.Text = japanese ? "メモリスイッチ　読出・変更" : "Memory Switches";
            this.buttonSend.Text = japanese ? "送信" : "Send";
            this.buttonSave.Text = japanese ? "保存" : "Save";
            this.buttonClose.Text = japanese ? "閉じる" : "Close";
            this.grid.Columns[1].HeaderText = japanese ? "説明" : "Caption";
            this.grid.Columns[2].HeaderText = japanese ? "値" : "Value";
            this.grid.Rows.Clear();
            for (int sw = 0; sw < 64; sw++)
                grid.Rows.Add(sw.ToString("X2") + "h", japanese ? element.MSWCapJ[sw] : element.MSWCapE[sw], valueText(sw, values[sw]));
            return ShowDialog();
        }

        // A value shows as two hex digits and "h", followed by its name where the switch list has one.
        private string valueText(int sw, int value)
        {
            foreach (memSetting setting in switchList.memSw)
                if (setting.memSwCode == sw && setting.memSwVal == value)
                    return (value.ToString("X2") + "h " + (japanese ? setting.memSwDescripJpn : setting.memSwDescripEng)).Trim();
            return value.ToString("X2") + "h";
        }

        // The box below the list edits the selected switch: its named values to pick from, or a
        // hex number typed in.
        private void grid_SelectionChanged(object sender, EventArgs e)
        {
            if (grid.CurrentRow == null)
                return;
            int sw = grid.CurrentRow.Index;
            comboBoxValue.Items.Clear();
            foreach (memSetting setting in switchList.memSw)
                if (setting.memSwCode == sw)
                    comboBoxValue.Items.Add(valueText(sw, setting.memSwVal));
            comboBoxValue.Text = valueText(sw, values[sw]);
        }

        // The value is the leading hex number of the box's text; text that is no number changes
        // nothing.
        private void comboBoxValue_TextChanged(object sender, EventArgs e)
        {
            int value;
            if (grid.CurrentRow == null)
                return;
            if (int.TryParse(comboBoxValue.Text.Trim().Split(' ')[0].TrimEnd('h', 'H'), NumberStyles.HexNumber, null, out value))
            {
                values[grid.CurrentRow.Index] = value;
                grid.CurrentRow.Cells[2].Value = valueText(grid.CurrentRow.Index, value);
            }
        }

        // User setup mode in, one memory switch setting for each switch that differs from its
        // default, user setup mode out.
        private List<byte[]> commands()
        {
            int len;
            List<byte[]> list = new List<byte[]>();
            list.Add(GT.userSetupModeIn(out len));
            for (int sw = 0; sw < 64; sw++)
                if (values[sw] != element.MSWDefault[sw])
                    list.Add(GT.memorySwSetting(sw, values[sw], out len));
            list.Add(GT.userSetupModeOut(out len));
            return list;
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            CommunicationPort com = new CommunicationPort(CommunicationPort.comPortNumber(port), bps, Parity.None);
            try
            {
                com.Open();
            }
            catch
            {
            }
            if (!com.IsOpen)
            {
                MessageBox.Show("Fail to open comport.");
                com.Dispose();
                return;
            }
            foreach (byte[] command in commands())
                com.Write(command, 0, command.Length);
            com.Close();
            com.Dispose();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "MACRO data (*.dat)|*.dat";
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
                return;
            StringBuilder text = new StringBuilder();
            foreach (byte[] command in commands())
            {
                text.Append("prt");
                foreach (byte b in command)
                    text.Append(" ").Append(b.ToString("x2")).Append("h");
                text.Append("\r\n");
            }
            File.WriteAllText(saveFileDialog.FileName, text.ToString(), Encoding.ASCII);
            saveFileName = saveFileDialog.FileName;
            this.DialogResult = DialogResult.Retry;
        }
    }
}
