using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DisplayStandIn;
using Xunit;

namespace GTOMP.Tests
{
    public class ModuleJobTests
    {
        // The Port list offers the display; choosing it queries its status into the status
        // bar; a display that doesn't answer gives the failure text.
        [Fact]
        public void ChoosingThePortQueriesTheDisplayStatus()
        {
            using (var link = new Link())
            {
                link.Handle("comboBoxPort_DropDown");
                Assert.Equal(FormPack.QuaretiaDisplayID, link.Get<ComboBox>("comboBoxPort").Items[0]);
                link.Connect();
                Assert.Equal("Display Status: B1.00 F1.20 Type=GT800X480A-C903 Resolution=800 x 480  Connected", link.Status);
                Assert.Equal("1F 50 20 00 1F 28 65 40 01 1F 28 65 40 02 1F 28 65 40 30 1F 28 65 40 40 1F 28 65 40 41", link.Sent());
                link.Stop();
                link.Connect();
                Assert.Equal("Display connection fail.", link.Status);
            }
        }

        // Write Display compiles the tree to the temp file and sends exactly that file.
        // The compile's summary box is unavoidable; it is answered OK.
        [Fact]
        public void WriteDisplaySendsTheCompiledImage()
        {
            using (var link = new Link())
            {
                link.Connect();
                link.Call("addNode", link.Get<TreeView>("treeView1").Nodes["tnFROM2"], new[] { link.Picture(20, 10) });
                link.Sent();
                using (new User()) link.Handle("buttonWriteDisplay_Click");
                byte[] image = File.ReadAllBytes(link.Get<string>("TempSaveFileName"));
                Assert.True(image.Length > 400);
                Assert.Equal(BitConverter.ToString(image).Replace("-", " "), link.Sent());
            }
        }

        // File >> Disp sends the chosen file and shows its map; Save Tree afterwards still
        // writes the tree file, not the sent one. The file dialog and the "Completed." box are
        // unavoidable; they are answered.
        [Fact]
        public void FileToDisplaySendsTheFileAndShowsItsMap()
        {
            using (var link = new Link())
            {
                link.Connect();
                link.Sent();
                string bin = Path.Combine(link.Dir, "image.bin");
                File.WriteAllBytes(bin, new byte[] { 0x1F, 0x28, 0x65, 0x18, 0xAA });
                File.WriteAllText(Path.ChangeExtension(bin, "txt"), "// map\r\n[0Ch ]\r\n");
                string nor = Path.Combine(link.Dir, "t.nor"), cwd = Environment.CurrentDirectory;
                File.WriteAllText(nor, "");
                Priv.Set(link.Form, "saveFileName", nor);
                using (new User { FileName = bin }) link.Handle("buttonFile2Disp_Click");
                Assert.Equal("1F 28 65 18 AA", link.Sent());
                Assert.Contains("[0Ch ]", link.Get<TextBox>("textBoxDebug").Text);
                try
                {
                    link.Handle("saveTreeToolStripMenuItem_Click");
                }
                finally
                {
                    Environment.CurrentDirectory = cwd;
                }
                Assert.Equal(5, File.ReadAllBytes(bin).Length);
                Assert.StartsWith("Ver", File.ReadAllText(nor));
            }
        }

        // Enter or a double-click on a map line sends its bracketed command and selects it;
        // a line without one sends nothing.
        [Fact]
        public void MapLineCommandGoesOutOnEnterAndDoubleClick()
        {
            using (var link = new Link())
            {
                link.Connect();
                link.Sent();
                var map = link.Get<TextBox>("textBoxDebug");
                map.Text = "// map\r\n  [0Ch ]\r\n// note\r\n  [1Fh 24h 05h 00h 06h 00h ]\r\n";
                map.SelectionStart = map.Text.IndexOf("0Ch");
                link.Call("textBoxDebug_KeyDown", link.Form, new KeyEventArgs(Keys.Enter));
                Assert.Equal("0C", link.Sent());
                map.SelectionStart = map.Text.IndexOf("note");
                link.Handle("textBoxDebug_DoubleClick");
                Assert.Equal("", link.Sent());
                map.SelectionStart = map.Text.IndexOf("05h");
                link.Handle("textBoxDebug_DoubleClick");
                Assert.Equal("1F 24 05 00 06 00", link.Sent());
                Assert.Equal("[1Fh 24h 05h 00h 06h 00h ]", map.SelectedText);
            }
        }

        // A right-click snippet goes into the commander, Send Command sends it, Clear
        // empties the box.
        [Fact]
        public void CommanderSendsASnippetAndClears()
        {
            using (var link = new Link())
            {
                link.Connect();
                link.Sent();
                var cmd = link.Get<TextBoxEx>("txtCmd");
                cmd.Text = "";
                MenuItem touch = cmd.ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == "Touch setting package selection");
                touch.MenuItems.Cast<MenuItem>().First(m => m.Text == "Package 3").PerformClick();
                link.Handle("btnCmdSend_Click");
                Assert.Equal("1F 4B 70 10 03", link.Sent());
                link.Handle("btnCmdClear_Click");
                Assert.Equal("", cmd.Text);
            }
        }

        // The display's reply shows in the Read-out as hex and text; Clear empties it.
        [Fact]
        public void ReadOutShowsTheReplyAndClears()
        {
            using (var link = new Link())
            {
                link.Connect();
                link.Get<TextBoxEx>("txtCmd").Text = "[1fh 28h 65h 40h 40h]";
                link.Handle("btnCmdSend_Click");
                Thread.Sleep(300);
                link.Handle("timerReadout_Tick");
                var readOut = link.Get<TextBox>("textBoxReadOut");
                Assert.Equal("02 03 40 38 30 30 text: ??@800", readOut.Text.Trim());
                link.Handle("buttonReadClear_Click");
                Assert.Equal("", readOut.Text);
            }
        }

        // CLS sends 0Ch; Move Cursor 10, 20 sends the cursor set.
        [Fact]
        public void ClearScreenAndMoveCursor()
        {
            using (var link = new Link())
            {
                link.Connect();
                link.Sent();
                link.Handle("buttonClearScreen_Click");
                Assert.Equal("0C", link.Sent());
                link.Get<TextBox>("textBoxCursorX").Text = "10";
                link.Get<TextBox>("textBoxCursorY").Text = "20";
                link.Handle("buttonMoveCursor_Click");
                Assert.Equal("1F 24 0A 00 14 00", link.Sent());
            }
        }

        // Each slideshow tick sends the next map command; closing the slideshow window
        // stops the timer. (The window's ShowDialog is left out: the tick is driven directly.)
        [Fact]
        public void SlideshowSendsOneMapCommandPerTick()
        {
            using (var link = new Link())
            {
                link.Connect();
                link.Sent();
                link.Get<TextBox>("textBoxDebug").Text = "// map\r\n  [0Ch ]\r\n  [1Fh 24h 01h 00h 02h 00h ]\r\n";
                link.Handle("timerSlidshow_Tick");
                Assert.Equal("0C", link.Sent());
                link.Handle("timerSlidshow_Tick");
                Assert.Equal("1F 24 01 00 02 00", link.Sent());
                var timer = link.Get<System.Windows.Forms.Timer>("timerSlidshow");
                timer.Enabled = true;
                link.Handle("formshow_FormClosed");
                Assert.False(timer.Enabled);
            }
        }

        // With "on GT" checked the previewed picture goes to the display: ClearScreen, then
        // for each 8-column strip a cursor set and a real-time bit image, then the cursor home.
        [Fact]
        public void OnGTStreamsThePreviewInStrips()
        {
            using (var link = new Link())
            {
                link.Connect();
                var tree = link.Get<TreeView>("treeView1");
                link.Call("addNode", tree.Nodes["tnFROM2"], new[] { link.Picture(20, 10) });
                link.Get<CheckBox>("checkBoxOnModule").Checked = true;
                Link.Pump();
                link.Sent();
                tree.SelectedNode = tree.Nodes["tnFROM2"].LastNode;
                link.Handle("treeView1_Click");
                Link.Pump();
                string sent = link.Sent();
                foreach (var strip in new[] { "1F 24 00 00 00 00 1F 28 66 11 08 00 0A 00 90", "1F 24 08 00 00 00 1F 28 66 11 08 00 0A 00 90", "1F 24 10 00 00 00 1F 28 66 11 04 00 0A 00 90" })
                    Assert.Contains(strip, sent);
                Assert.StartsWith("0C 1F 24 00 00 00 00", sent);
                Assert.EndsWith("1F 24 00 00 00 00", sent);
                Assert.Equal(1 + 3 * 15 + 20 * 10 * 2 + 6, sent.Split(' ').Length);
            }
        }

        // Abort stops a stream partway; the next picture chosen still streams whole.
        [Fact]
        public void AfterAbortTheNextPictureStreams()
        {
            using (var link = new Link())
            {
                link.Connect();
                var tree = link.Get<TreeView>("treeView1");
                var from2 = tree.Nodes["tnFROM2"];
                link.Call("addNode", from2, new[] { link.Picture(800, 10), link.Picture(20, 10) });
                link.Get<CheckBox>("checkBoxOnModule").Checked = true;
                Link.Pump();
                link.Sent();
                tree.SelectedNode = from2.Nodes.Cast<TreeNode>().Single(n => n.Text == "p800x10.png");
                link.Handle("treeView1_Click");
                for (int i = 0; i < 500 && !(Priv.Get<QuaretiaUSBCOM.CommunicationPort>(typeof(FormPack), "previewCom")?.IsOpen ?? false); i++)
                    Link.Pump(1);
                link.Handle("buttonAbort_Click");
                Link.Pump();
                Assert.InRange(link.Sent().Split(new[] { "1F 28 66 11" }, StringSplitOptions.None).Length - 1, 0, 99);
                tree.SelectedNode = from2.Nodes.Cast<TreeNode>().Single(n => n.Text == "p20x10.png");
                link.Handle("treeView1_Click");
                Link.Pump();
                string sent = link.Sent();
                Assert.Contains("1F 24 10 00 00 00 1F 28 66 11 04 00 0A 00 90", sent);
                Assert.EndsWith("1F 24 00 00 00 00", sent);
            }
        }

        // Rom Erase (its confirmation and result boxes answered OK) sends one store header
        // and FFh for each FROM2 and GPFROM page of the model.
        [Fact]
        public void RomEraseErasesEveryFrom2AndGpfromPage()
        {
            using (var link = new Link())
            {
                link.Connect();
                link.Sent();
                using (new User()) link.Handle("romEraseToolStripMenuItem_Click");
                string[] pages = link.Sent().Split(new[] { "1F 28 65 18 " }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal(1792 + 16, pages.Length);
                Assert.Equal("01 00 00 10 00 00 00 FF", pages[0].Trim());
                Assert.Equal("01 00 00 1D 00 00 FE FF", pages[1791].Trim());
                Assert.Equal("01 00 00 31 00 00 00 FF", pages[1792].Trim());
            }
        }

        // Select A Package 3 sends the selection; Set Package2 sends switch 3Fh = 2 inside
        // user setup mode (the port is opened before writing).
        [Fact]
        public void SelectAndSetTouchPackage()
        {
            using (var link = new Link())
            {
                link.Connect();
                link.Sent();
                link.Handle("selectNo3ToolStripMenuItem_Click");
                Assert.EndsWith("1F 4B 70 10 03", link.Sent());
                link.Handle("package2ToolStripMenuItem_Click");
                Assert.EndsWith("1F 28 65 01 49 4E 1F 28 65 03 3F 02 1F 28 65 02 4F 55 54", link.Sent());
            }
        }
    }

    /// <summary>
    /// The packer window and a display stand-in on a free loopback port; the stand-in's log holds
    /// what the window sent.
    /// </summary>
    sealed class Link : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "module-" + Guid.NewGuid().ToString("N"));
        public readonly FormPack Form;
        readonly DisplayModule display;
        int mark;

        public Link(string firmware = "1.20", string model = "GT800X480A-C903P")
        {
            Directory.CreateDirectory(Dir);
            display = DisplayModule.Start(0, Dir + "/display.log", model, firmware);
            Environment.SetEnvironmentVariable("QUARETIA_DISPLAY", "127.0.0.1:" + display.Port);
            Form = Packer.Open();
        }

        public string Status { get { return Get<ToolStripStatusLabel>("toolStripStatusLabelDisplayStatus").Text; } }
        public T Get<T>(string name) { return Priv.Get<T>(Form, name); }
        public object Call(string name, params object[] args) { return Priv.Call(Form, name, args); }
        public void Handle(string handler) { Call(handler, Form, EventArgs.Empty); }

        // Chooses the display in the Port list.
        public void Connect()
        {
            var port = Get<ComboBox>("comboBoxPort");
            int i = port.Items.IndexOf(FormPack.QuaretiaDisplayID);
            if (i < 0)
                i = port.Items.Add(FormPack.QuaretiaDisplayID);
            if (port.SelectedIndex == i)
                Handle("comboBoxPort_SelectedIndexChanged");
            else
                port.SelectedIndex = i; // raises SelectedIndexChanged as the user's choice does
        }

        // The bytes the display got since the last call, as "1F 28 ...".
        public string Sent()
        {
            Thread.Sleep(300);
            byte[] log = File.Exists(Dir + "/display.log") ? File.ReadAllBytes(Dir + "/display.log") : new byte[0];
            string sent = BitConverter.ToString(log.Skip(mark).ToArray()).Replace("-", " ");
            mark = log.Length;
            return sent;
        }

        public string Picture(int w, int h)
        {
            string path = Dir + "/p" + w + "x" + h + ".png";
            using (var b = new Bitmap(w, h))
                b.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            return path;
        }

        // Lets the preview's awaits run.
        public static void Pump(int rounds = 150)
        {
            for (int i = 0; i < rounds; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void Stop()
        {
            display.Stop();
        }

        public void Dispose()
        {
            Call("closeCommandCom");
            Form.Dispose();
            display.Stop();
            Directory.Delete(Dir, true);
        }
    }
}
