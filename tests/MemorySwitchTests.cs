using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DisplayStandIn;
using GTPacker;
using Xunit;

namespace GTOMP.Tests
{
    public class MemorySwitchTests
    {
        // Tool > Memory Switches opens the model's 64 switches; package 2 on switch 3Fh
        // and Send puts setup-in, the switch setting and setup-out in the display's log.
        [Fact]
        public void MemorySwitchesDialogSendsChangedSwitchInsideSetupMode()
        {
            string log = Path.GetTempFileName();
            using (var display = DisplayModule.Start(0, log, "GT800X480A-C903P", "1.20"))
            using (var form = Packer.Open())
            {
                Environment.SetEnvironmentVariable("QUARETIA_DISPLAY", "127.0.0.1:" + display.Port);
                var port = Priv.Get<ComboBox>(form, "comboBoxPort");
                port.Items.Add(FormPack.QuaretiaDisplayID);
                port.Text = FormPack.QuaretiaDisplayID;
                Form1.memorySwitchDialog = null;
                int rows = 0;
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    var dialog = Form1.memorySwitchDialog;
                    rows = Priv.Get<DataGridView>(dialog, "grid").Rows.Count;
                    Priv.Get<int[]>(dialog, "values")[0x3F] = 2;
                    Priv.Call(dialog, "buttonSend_Click", dialog, EventArgs.Empty);
                    dialog.Close();
                };
                timer.Start();
                Priv.Call(form, "memorySwitchesToolStripMenuItem_Click", form, EventArgs.Empty);
                Form1.memorySwitchDialog = null;
                Assert.Equal(64, rows);
                System.Threading.Thread.Sleep(300);
                Assert.EndsWith("1F 28 65 01 49 4E 1F 28 65 03 3F 02 1F 28 65 02 4F 55 54",
                    BitConverter.ToString(File.ReadAllBytes(log)).Replace("-", " "));
            }
            File.Delete(log);
        }

        // SW= restarts the numbering, BASE= picks how VAL= is read, names number on from VAL=.
        [Fact]
        public void SwitchListReadsValuesInTheirBase()
        {
            var list = new memorySwitchList("M\tSW=19\tBASE=16\tVAL=0d1a:0d1b\tVAL=81\tP1\tPM1\tP2\tPM2\tSW=63\tBASE=10\tVAL=10:11\tA\tAE");
            Assert.Equal(new[] { "19:3354", "19:3355", "19:129:PM1", "19:130:PM2", "63:10", "63:11", "63:12:AE" },
                list.memSw.Select(m => m.memSwCode + ":" + m.memSwVal + (m.memSwDescripEng == "" ? "" : ":" + m.memSwDescripEng)));
            Assert.Equal(Base.Decimal, list.memSw.Last().ValBase);
        }

        // An empty field (two tabs in a row) is one field: the records after it are still read.
        [Fact]
        public void SwitchListReadsOnAfterAnEmptyField()
        {
            var list = new memorySwitchList("M\tSW=19\tVAL=0\tOFF\tOFF\t\tMACRO1\tVAL=81\tP1\tPM1");
            Assert.Equal(new[] { "19:0:OFF", "19:1:MACRO1", "19:129:PM1" },
                list.memSw.Select(m => m.memSwCode + ":" + m.memSwVal + ":" + m.memSwDescripEng));
        }
    }
}
