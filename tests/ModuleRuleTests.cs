using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace GTOMP.Tests
{
    public class ModuleRuleTests
    {
        // Commander tokens: comments (', //, *) run to the line end (typed lines end in \n under
        // Mono); hex as xx, xxh or 0xXX among brackets and separators, the last one too; "text"
        // as UTF-8. A bad token stops the send and is selected ("Error found." answered).
        [Fact]
        public void CommanderTokens()
        {
            using (var link = new Link())
            {
                link.Connect();
                link.Sent();
                var cmd = link.Get<TextBoxEx>("txtCmd");
                cmd.Text = "' 1F\n// 2F\n* 3F\n[1fh, 0x0C; (41)] \"A\u00e9\" 1B 40";
                link.Handle("btnCmdSend_Click");
                Assert.Equal("1F 0C 41 41 C3 A9 1B 40", link.Sent());
                cmd.Text = "[1fh zz]";
                using (new User()) link.Handle("btnCmdSend_Click");
                Assert.Equal("1F", link.Sent());
                Assert.Equal(5, cmd.SelectionStart);
                Assert.Equal(1, cmd.SelectionLength);
            }
        }

        // Read-out rows: 16 bytes, then their text; a new row before 10h or 28h "("; "?" for a
        // control byte, "." for a space. Two product-type replies "GT800X480 (A)C9".
        [Fact]
        public void ReadOutRowsAndText()
        {
            using (var link = new Link(model: "GT800X480 (A)C903"))
            {
                link.Connect();
                link.Get<TextBoxEx>("txtCmd").Text = "[1fh 28h 65h 40h 30h 1fh 28h 65h 40h 30h]";
                link.Handle("btnCmdSend_Click");
                Thread.Sleep(300);
                link.Handle("timerReadout_Tick");
                Assert.Equal("02 0F 30 47 54 38 30 30 58 34 38 30 20 text: ??0GT800X480.\n" +
                    "28 41 29 43 39 02 0F 30 47 54 38 30 30 58 34 38 \nTEXT: (A)C9??0GT800X48\n" +
                    "30 20 \nTEXT: 0.\n28 41 29 43 39 \nTEXT: (A)C9\n\n",
                    link.Get<TextBox>("textBoxReadOut").Text.Replace("\r\n", "\n"));
            }
        }

        // The slideshow pointer wraps to the first command past the last one, and restarts when
        // the map was shortened below it.
        [Fact]
        public void SlideshowPointerWraps()
        {
            using (var link = new Link())
            {
                link.Connect();
                var map = link.Get<TextBox>("textBoxDebug");
                map.Text = "[0Ch ]\r\n[1Fh 24h 01h 00h 02h 00h ]";
                Priv.Set(link.Form, "slideshowPointer", map.Text.Length - 1);
                link.Sent();
                link.Handle("timerSlidshow_Tick");
                Assert.Equal(0, Priv.Get<int>(link.Form, "slideshowPointer"));
                Priv.Set(link.Form, "slideshowPointer", 99);
                link.Handle("timerSlidshow_Tick");
                Assert.Equal(0, Priv.Get<int>(link.Form, "slideshowPointer"));
                Assert.Equal("", link.Sent());
                link.Handle("timerSlidshow_Tick");
                Assert.Equal("0C", link.Sent());
            }
        }

        // Firmware before 1.20 refuses Select A Package and Set Package (the refusal box
        // answered): after the status queries nothing goes out.
        [Fact]
        public void OlderFirmwareRefusesTouchPackageAndMemorySwitch()
        {
            using (var link = new Link("1.10"))
            {
                link.Connect();
                link.Sent();
                using (new User())
                {
                    link.Handle("selectNo3ToolStripMenuItem_Click");
                    link.Handle("package2ToolStripMenuItem_Click");
                }
                string probe = "1F 50 20 00 1F 28 65 40 01 1F 28 65 40 02 1F 28 65 40 30 1F 28 65 40 40 1F 28 65 40 41";
                Assert.Equal(probe + " " + probe, link.Sent());
            }
        }
    }
}
