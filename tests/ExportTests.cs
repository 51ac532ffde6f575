/*
 * Tests that build a packer tree through the window's private members, compile it and compare the
 * bytes of temp.bin and the text of temp.txt against expected values. Each test first calls
 * newTree, then uses Export.Add to set a memory root's format and add files to it. Export.Compile
 * then checks the chosen area boxes and runs compile with a fresh temporary folder as the current
 * directory. It restores that directory afterwards and returns the map, so every build's files
 * stay in that test's own folder.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Fmt = JaltaNex.GTModule.imageFormat;

namespace GTOMP.Tests
{
    public class ExportTests
    {
        // Every area checked, compiled into temp.bin and temp.txt in the current folder.
        [Fact]
        public void ExportWritesEachAreaWithItsHeadersAndTheMap()
        {
            string dir = Export.Folder();
            var form = Packer.Open();
            Priv.Call(form, "newTree");
            Export.Add(form, "tnImageRAM", Fmt.Color24, Export.Picture(dir, "p.bmp"));
            var from2 = Export.Add(form, "tnFROM2", Fmt.Color24, Export.Picture(dir, "p.png"));
            // 0x1FFFE is 2 bytes short of 0x20000, so the 6-byte picture (2 pixels of 3 bytes) is
            // expected as a 2-byte store and then a 4-byte store at 0x20000.
            Priv.Set(from2.Tag, "startAddress", 0x1FFFE);
            Export.Add(form, "tnGPRAM", Fmt.Color12Bit, Export.Picture(dir, "p.png")).Nodes[0].Name = @"\p.png";
            Priv.Set(form, "saveFileName", dir + "/tree.nor"); // a name with a leading \ is relative to the tree file
            Directory.CreateDirectory(dir + "/pk");
            Export.Picture(dir, "pk/a.png"); Export.Picture(dir, "pk/b.png");
            // The folder is added with NativeFormat, and its node's own format is then set to
            // Color6bitPacked, so this node's format is the one the compile sees.
            var pk = Export.Add(form, "tnGPFROM", Fmt.NativeFormat, dir + "/pk").Nodes[0];
            Priv.Set(pk.Tag, "imageFormat", Fmt.Color6bitPacked);
            // Read as prt dropped, 1fh, 0x28, &h65, decimal 10 and the bad token zz, this gives 1F
            // 28 65 0A 00: the 5 bytes the map reports.
            File.WriteAllText(dir + "/a.dat", "prt 1fh 0x28 &h65 10 zz\r\n");
            File.WriteAllText(dir + "/b.hex", ":020000000102FB\r\n:00000001FF\r\n");
            File.WriteAllText(dir + "/c.c", "char d[] = {0x10, 0x20,};\r\n");
            File.WriteAllBytes(dir + "/d.bin", new byte[] { 1, 2, 3 });
            // The four files are expected in this order, as 1F 28 65 0A 00, then 01 02 from the
            // hex record, 10 20 from the C array and 01 02 03 from the raw file.
            Export.Add(form, "tnMACRO", Fmt.NativeFormat, dir + "/a.dat", dir + "/b.hex", dir + "/c.c", dir + "/d.bin");

            string map = Export.Compile(form, dir);

            string entry = "-00-00-00-02-00-01-86-00-00-00-00-00";
            Assert.Equal(
                "1F-28-66-01-00-00-00-06-00-00-40-80-FF-03-02-01" +            // ImageRAM definition + B,G,R
                "-1F-28-65-18-02-00-00-10-FE-FF-01-40-80" +                    // FROM2 up to the page end
                "-1F-28-65-18-04-00-00-10-00-00-02-FF-03-02-01" +              // FROM2 next page
                "-1F-28-65-18-04-00-00-30-00-00-00-04-8F-00-00" +              // GPRAM, 12 bit
                "-1F-28-65-18-24-00-00-31-00-00-00" +                          // GPFROM, 36 bytes
                "-00-00-00-20" + entry + "-00-00-00-22" + entry + "-5B-00-5B-00" + // index table, runs
                "-1F-28-65-0A-00-01-02-10-20-01-02-03",                        // MACRO .dat .hex .c .bin
                BitConverter.ToString(File.ReadAllBytes(dir + "/temp.bin")));
            Assert.Contains("//  from 0h to 5h", map);
            // 36 bytes is two 16-byte table entries plus 2 bytes for each 2-pixel picture, so the
            // pictures sit at offsets 20h and 22h.
            Assert.Matches(@"(?s)GP FROM.*from 0h to 23h +36bytes", map);
            Assert.Contains("Pakaged image index table  2 images.", map);
            Assert.Contains("a.png index=0 offset = 00000020h X = 2 Y = 1", map);
            Assert.Contains("// MACRO Data    a.dat\r\n//   5bytes loaded.", map);
            Assert.Contains("// Hex Data      b.hex", map);
        }

        // With no area checked, or a start address that does not parse, nothing is built
        // and compile tells its callers (Write Display stops on it).
        [Fact]
        public void CompileFailsWhenNothingIsBuilt()
        {
            string cwd = Environment.CurrentDirectory;
            using (var form = Packer.Open())
            using (var user = new User())
            {
                // compile writes into the current folder, so it is pointed at a fresh folder and
                // restored in finally even when compile throws.
                Environment.CurrentDirectory = Export.Folder();
                try
                {
                    Priv.Get<CheckBox>(form, "checkBoxFROM2").Checked = false;
                    Assert.False((bool)Priv.Call(form, "compile", true, false, false));
                    Priv.Get<CheckBox>(form, "checkBoxFROM2").Checked = true;
                    Priv.Get<TextBox>(form, "textBoxAddressGPRAM").Text = "12x";
                    Assert.False((bool)Priv.Call(form, "compile", true, false, false));
                }
                finally
                {
                    Environment.CurrentDirectory = cwd;
                }
                // User records each box as caption, a colon and then the text, in the order the
                // two failing compiles raised them.
                Assert.Equal(new[] { "ERROR: Please check memory to export.", "ERROR: Invalid start address." }, user.Said);
            }
        }

        // A packed folder holding a subfolder packed in line, one at its own address, then
        // a picture: the picture's entry counts the 16-byte table and the first subfolder's 6 bytes.
        [Fact]
        public void PackedEntryCountsOnlyTheBytesBeforeIt()
        {
            string dir = Export.Folder();
            Directory.CreateDirectory(dir + "/pk/s");
            Directory.CreateDirectory(dir + "/pk/t");
            Export.Picture(dir, "pk/s/a.png"); Export.Picture(dir, "pk/t/c.png"); Export.Picture(dir, "pk/b.png");
            var form = Packer.Open();
            Priv.Call(form, "newTree");
            var pk = Export.Add(form, "tnGPFROM", Fmt.Color24, dir + "/pk").Nodes[0];
            Priv.Set(pk.Tag, "imageFormat", Fmt.Color24Packed);
            // Giving the second subfolder its own address keeps its picture out of the packed run,
            // so only the first subfolder's bytes precede b.png.
            Priv.Set(pk.Nodes[1].Tag, "startAddress", 0x100);
            string map = Export.Compile(form, dir, "checkBoxGPROM");
            // 16h = 22 = one 16-byte table entry + 6 bytes for s/a.png (2 pixels of 3 bytes in
            // Color24Packed).
            Assert.Contains("b.png index=0 offset = 00000016h", map);
            // The store header seen in the first test takes 11 bytes (4 command bytes, 3 count, 1
            // area, 3 address), so bytes 11 to 14 are the start of the index table.
            Assert.Equal("00-00-00-16", BitConverter.ToString(File.ReadAllBytes(dir + "/temp.bin"), 11, 4));
        }

        // MACRO data as the closing compile reads it (no summary): a missing file is
        // skipped; in "1fh, zzh 28h" the empty word is dropped and the bad hex token gives 0.
        [Fact]
        public void MacroSkipsMissingFilesAndReadsLooseTokens()
        {
            string dir = Export.Folder();
            File.WriteAllBytes(dir + "/gone.bin", new byte[] { 9 });
            File.WriteAllText(dir + "/a.dat", "prt 1fh, zzh 28h\r\n");
            var form = Packer.Open();
            Priv.Call(form, "newTree");
            Export.Add(form, "tnMACRO", Fmt.NativeFormat, dir + "/gone.bin", dir + "/a.dat");
            // The file is deleted after it is added to the tree, so the compile meets a tree entry
            // whose file is gone.
            File.Delete(dir + "/gone.bin");
            Export.Compile(form, dir, "checkBoxMacroMem");
            // 1F from 1fh, 00 from zzh and 28 from 28h; the empty word after the comma adds
            // nothing and the deleted file adds no bytes.
            Assert.Equal("1F-00-28", BitConverter.ToString(File.ReadAllBytes(dir + "/temp.bin")));
        }
    }

    static class Export
    {
        public static string Folder()
        {
            // A new GUID for each call gives every test its own empty folder, so no build sees
            // another test's temp.bin.
            string dir = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // A 2 x 1 picture: (255, 128, 64) then (1, 2, 3).
        public static string Picture(string dir, string name)
        {
            using (var b = new Bitmap(2, 1))
            {
                b.SetPixel(0, 0, Color.FromArgb(255, 128, 64));
                b.SetPixel(1, 0, Color.FromArgb(1, 2, 3));
                // The extension picks BMP or PNG, so the first test feeds the packer both file
                // types.
                b.Save(dir + "/" + name, name.EndsWith("bmp") ? ImageFormat.Bmp : ImageFormat.Png);
            }
            return dir + "/" + name;
        }

        public static TreeNode Add(FormPack form, string root, Fmt format, params string[] paths)
        {
            var node = Priv.Get<TreeView>(form, "treeView1").Nodes[root];
            // The format goes on the root node's Tag before addNode runs, and the root is returned
            // so callers reach the added nodes through Nodes.
            Priv.Set(node.Tag, "imageFormat", format);
            Priv.Call(form, "addNode", node, paths);
            return node;
        }

        // compile(true, ...) builds temp.bin in the current folder; the summary box stays shut.
        public static string Compile(FormPack form, string dir, string only = null)
        {
            // With only null every area is checked; otherwise just the named box is.
            foreach (var box in new[] { "checkBoxImageRam", "checkBoxFROM2", "checkBoxGPRAM", "checkBoxGPROM", "checkBoxMacroMem" })
                Priv.Get<CheckBox>(form, box).Checked = only == null || box == only;
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try
            {
                Assert.True((bool)Priv.Call(form, "compile", true, false, false));
            }
            finally
            {
                // Restored in finally so that a failed assertion does not leave later tests in
                // this folder.
                Environment.CurrentDirectory = cwd;
            }
            string map = File.ReadAllText(dir + "/temp.txt");
            // The map window shows the same map as temp.txt, with "// END\r\n" added after it.
            Assert.Equal(map + "// END\r\n", Priv.Get<TextBox>(form, "textBoxDebug").Text);
            return map;
        }
    }
}
