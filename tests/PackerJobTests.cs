/*
 * Drives the packer window through its own handlers and checks what lands in the tree, the boxes
 * and the files on disk. Each fact opens a FormPack, reaches its private controls, menu items and
 * handlers by name through Priv, and reads back fields of the node tags. Pack holds the shared
 * steps: it fetches the tree and menu items, types into a box and leaves it, selects a node and
 * waits for the preview, drops one node onto another, and flattens a node collection into one
 * comparable string. Facts that change the current directory, an environment variable or the
 * config.txt and tree.bin files beside the assembly put them back in finally blocks, because those
 * outlive a single form. Messages shown to the user are read back through User.Said.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Fmt = JaltaNex.GTModule.imageFormat;

namespace GTOMP.Tests
{
    public class PackerJobTests
    {
        // The first start shows the roots, Design_Folder and the models in English; closing
        // writes config.txt and tree.bin (and compiles the changed tree), the next start reads them.
        [Fact]
        public void CloseSavesWhatTheNextStartBringsBack()
        {
            // bin is the folder of the assembly holding FormPack, where the files written at close
            // are found and deleted afterwards. cwd is kept because the close is run with the
            // current directory changed.
            string bin = Path.GetDirectoryName(typeof(FormPack).Assembly.Location), cwd = Environment.CurrentDirectory;
            try
            {
                // The first form is disposed at the end of this block, before the second start
                // reads what its close wrote.
                using (var form = Packer.Open())
                {
                    var tree = Pack.Tree(form);
                    // On this start Design_Folder is the first child of the FROM2 root, and the
                    // model box lists four models.
                    Assert.Equal("Design_Folder", tree.Nodes["tnFROM2"].Nodes[0].Text);
                    Assert.Equal(4, Priv.Get<ComboBox>(form, "comboBoxModel").Items.Count);
                    Assert.Equal("&File", Pack.Item(form, "fileToolStripMenuItem").Text);
                    // The folder added under GPRAM is the tree change that the close saves; the
                    // second start finds it under the default text "Folder".
                    tree.SelectedNode = tree.Nodes["tnGPRAM"];
                    Pack.Item(form, "addFolderToolStripMenuItem").PerformClick();
                    // Switching to Japanese here is saved at close, so the second start shows the
                    // Japanese File menu.
                    Pack.Item(form, "japaneseToolStripMenuItem").PerformClick();
                    // This is typed without a line break, but it comes back ending in "\r\n".
                    Priv.Get<TextBox>(form, "txtCmd").Text = "1fh 28h";
                    // The close writes temp.bin relative to the current directory, so the current
                    // directory is pointed at a fresh export folder and the file is checked there.
                    Environment.CurrentDirectory = Export.Folder();
                    // The closing handler is called directly with a user-close reason and Cancel
                    // false, instead of closing the window.
                    Priv.Call(form, "FormPack_FormClosing", form, new FormClosingEventArgs(CloseReason.UserClosing, false));
                    Assert.True(File.Exists("temp.bin"));
                }
                using (var form = Packer.Open())
                {
                    Assert.Equal("Folder", Pack.Tree(form).Nodes["tnGPRAM"].Nodes[0].Text);
                    Assert.Equal("ファイル(&F)", Pack.Item(form, "fileToolStripMenuItem").Text);
                    Assert.Equal("1fh 28h\r\n", Priv.Get<TextBox>(form, "txtCmd").Text);
                }
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                // treeChanged is static on Form1 and outlives the forms, so it is cleared here so
                // later facts do not start with it set.
                Form1.treeChanged = false;
                // Deleting both files keeps later starts from loading this fact's language,
                // command text and tree.
                File.Delete(bin + "/config.txt");
                File.Delete(bin + "/tree.bin");
            }
        }

        // A FROM2 start address from tree.bin stays in its box and root when the window
        // is activated, as every window manager does after the start.
        [Fact]
        public void ActivationKeepsTheLoadedFrom2Address()
        {
            string bin = Path.GetDirectoryName(typeof(FormPack).Assembly.Location);
            // After the header, each line holds a level, a second number, a format, a start
            // address, the text, the node name, a width and a height. FROM2 gets 2048 here, which
            // is 800h in hex.
            File.WriteAllText(bin + "/tree.bin", "Ver0876\r\n0,5,NativeFormat,0,Image RAM,tnImageRAM,0,0,\r\n0,5,NativeFormat,2048,FROM2,tnFROM2,0,0,\r\n"
                + "0,5,NativeFormat,0,GPRAM,tnGPRAM,0,0,\r\n0,5,NativeFormat,0,GPFROM,tnGPFROM,0,0,\r\n0,6,NativeFormat,0,MACRO,tnMACRO,0,0,\r\n");
            try
            {
                using (var form = Packer.Open())
                {
                    // Activation is raised by calling the handler directly, after the start has
                    // already filled the boxes from tree.bin.
                    Priv.Call(form, "FormPack_Activated", form, EventArgs.Empty);
                    // 2048 must survive activation in two places: as "800h" in the box and as the
                    // root tag's startAddress.
                    Assert.Equal("800h", Priv.Get<TextBox>(form, "textBoxAddressFROM2").Text);
                    Assert.Equal(2048, Priv.Get<int>(Pack.Tree(form).Nodes["tnFROM2"].Tag, "startAddress"));
                }
            }
            finally
            {
                File.Delete(bin + "/tree.bin");
            }
        }

        // Add Folder; files dropped on it (a .txt refused, its name in the box); a node
        // dragged onto another root moves, onto Design_Folder is refused; a touch label renamed;
        // Delete asks first and leaves the roots alone; a dropped folder brings its font along.
        [Fact]
        public void TreeEditsFollowThePlacementRules()
        {
            string dir = Export.Folder();
            // Two pictures and a .txt file. The .txt is the one a folder under FROM2 must refuse.
            string[] files = { Export.Picture(dir, "b.bmp"), Export.Picture(dir, "a.png"), dir + "/n.txt" };
            File.WriteAllText(files[2], "x");
            // This form is built directly with "English" rather than through Packer.Open. It is
            // shown on the next line because Drag needs node bounds on screen.
            using (var form = new FormPack("English"))
            using (var user = new User())
            {
                form.Show();
                var tree = Pack.Tree(form);
                TreeNode from2 = tree.Nodes["tnFROM2"], gpram = tree.Nodes["tnGPRAM"];
                tree.SelectedNode = from2;
                Pack.Item(form, "addFolderToolStripMenuItem").PerformClick();
                // The new folder is the last child of FROM2, after Design_Folder.
                var folder = from2.LastNode;
                tree.SelectedNode = folder;
                // The files are dropped in the order b.bmp, a.png, n.txt, yet the folder lists
                // a.png first. n.txt is left out, and a single message names it.
                Priv.Call(form, "treeView1_DragDrop", tree, new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.All, DragDropEffects.None));
                Assert.Equal("a.png b.bmp", string.Join(" ", folder.Nodes.Cast<TreeNode>().Select(n => n.Text)));
                Assert.Equal(": \".txt\" file can be added to Memory only:n.txt", user.Said.Single());

                // b.bmp (index 1 after sorting) goes onto the GPRAM root and moves. a.png goes
                // onto Design_Folder, is refused and stays where it was.
                Pack.Drag(form, folder.Nodes[1], gpram);
                Pack.Drag(form, folder.Nodes[0], from2.Nodes[0]);
                Assert.Equal("a.png", folder.Nodes.Cast<TreeNode>().Single().Text);
                Assert.Equal("b.bmp", gpram.Nodes.Cast<TreeNode>().Single().Text);

                // A MACRO child starting at image index 8. Renaming its label from "5:t.bin" to
                // "2:t.bin" must leave it at index 7.
                var touch = tree.Nodes["tnMACRO"].Nodes.Add("5:t.bin");
                touch.ImageIndex = 8;
                Priv.Call(form, "treeView1_AfterLabelEdit", tree, new NodeLabelEditEventArgs(touch, "2:t.bin"));
                Assert.Equal(7, touch.ImageIndex);

                // This deletes b.bmp first and then tries the GPRAM root itself. GPRAM ends empty,
                // all five roots remain, and the last message is still the confirmation for b.bmp,
                // so the root produced none.
                foreach (var node in new[] { gpram.Nodes[0], gpram })
                {
                    tree.SelectedNode = node;
                    Priv.Call(form, "treeView1_KeyDown", tree, new KeyEventArgs(Keys.Delete));
                }
                Assert.Empty(gpram.Nodes);
                Assert.Equal("GT Packer: Deleting b.bmp. Are you sure?", user.Said.Last());
                Assert.Equal(5, tree.Nodes.Count);

                // A folder named fonts holding f.ttf is dropped on the folder. It becomes the
                // folder's new last child, and f.ttf is its first node.
                Directory.CreateDirectory(dir + "/fonts");
                File.WriteAllText(dir + "/fonts/f.ttf", "x");
                tree.SelectedNode = folder;
                Priv.Call(form, "treeView1_DragDrop", tree, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { dir + "/fonts" }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None));
                Assert.Equal("f.ttf", folder.LastNode.Nodes[0].Text);
            }
        }

        // The format buttons and Dither set the selected folder's format; its start address
        // ("12x" refused) and resolution; a memory start-address box; the model's pitch; Call Default.
        [Fact]
        public void FolderSettingsGoIntoTheSelectedFolder()
        {
            using (var form = Packer.Open())
            {
                var tree = Pack.Tree(form);
                tree.SelectedNode = tree.Nodes["tnGPFROM"];
                Pack.Item(form, "addFolderToolStripMenuItem").PerformClick();
                // The folder's tag is kept so the checks can read the fields the controls write
                // into it.
                var folder = tree.Nodes["tnGPFROM"].LastNode.Tag;
                // Selecting the folder through Pack.Select runs the click handler, which makes the
                // controls below write into this folder.
                Pack.Select(form, tree.Nodes["tnGPFROM"].LastNode);
                // The 6-bit packed button together with Dither gives Color6bitPackedDither.
                Priv.Get<RadioButton>(form, "radioButton6pk").Checked = true;
                Priv.Get<CheckBox>(form, "checkBoxDither").Checked = true;
                Assert.Equal(Fmt.Color6bitPackedDither, Priv.Get<Fmt>(folder, "imageFormat"));
                // After "12x" is entered and the box is left, the folder's start address reads -1
                // (unset).
                Pack.Enter(form, "textBoxFolderStartAdd", "12x");
                Assert.Equal(-1, Priv.Get<int>(folder, "startAddress"));
                // "0x100" is 256. "32 x 16", with spaces around the x, gives width 32 and height
                // 16.
                Pack.Enter(form, "textBoxFolderStartAdd", "0x100");
                Pack.Enter(form, "textBoxResolution", "32 x 16");
                Assert.Equal("256 32 16", Priv.Get<int>(folder, "startAddress") + " " + Priv.Get<int>(folder, "width") + " " + Priv.Get<int>(folder, "height"));
                // Setting the Text alone, without leaving the box, already updates the GPFROM
                // root's startAddress: "2000h" becomes 0x2000, which is 8192.
                Priv.Get<TextBox>(form, "textBoxAddressGPROM").Text = "2000h";
                Assert.Equal(0x2000, Priv.Get<int>(tree.Nodes["tnGPFROM"].Tag, "startAddress"));

                var pitch = Priv.Get<TextBox>(form, "textBoxPitchX");
                // Choosing the first model fills the pitch box with 0.198 and shows Color24 as the
                // native format.
                Priv.Get<ComboBox>(form, "comboBoxModel").SelectedIndex = 0;
                Assert.Equal("0.198 (Color24)", pitch.Text + " " + Priv.Get<Label>(form, "ColorNativeFormat").Text);
                // The pitch is changed to 0.3 and compensation set to index 0. Call Default then
                // restores the model's 0.198 pitch and sets compensation back to index 2.
                pitch.Text = "0.3";
                Priv.Get<ComboBox>(form, "comboBoxCompensate").SelectedIndex = 0;
                Priv.Call(form, "buttonAspectAdj_Click", form, EventArgs.Empty);
                Assert.Equal("0.198 2", pitch.Text + " " + Priv.Get<ComboBox>(form, "comboBoxCompensate").SelectedIndex);
            }
        }

        // Design_Folder's start address box can be reached (it and its parents enabled)
        // and what is typed there lands in Design_Folder.
        [Fact]
        public void DesignFolderAddressCanBeTyped()
        {
            using (var form = Packer.Open())
            {
                var design = Pack.Tree(form).Nodes["tnFROM2"].Nodes[0];
                Pack.Select(form, design);
                // Walks from the box up through each parent to the form, failing with the name of
                // the first disabled control.
                for (Control c = Priv.Get<TextBox>(form, "textBoxFolderStartAdd"); c != null; c = c.Parent)
                    Assert.True(c.Enabled, c.Name);
                // 0x1000 is 4096. It must land in Design_Folder's tag, not in the FROM2 root's.
                Pack.Enter(form, "textBoxFolderStartAdd", "0x1000");
                Assert.Equal(0x1000, Priv.Get<int>(design.Tag, "startAddress"));
            }
        }

        // A picture in a "6bit package" + Dither folder shows converted in the module's
        // frame; a missing picture shows the placeholder; .txt shows its text, .bin a hex dump; an
        // empty pitch box is reported in the info box.
        [Fact]
        public void PreviewShowsConvertedPictureTextAndHexDump()
        {
            string dir = Export.Folder();
            Directory.CreateDirectory(dir + "/pk");
            Export.Picture(dir, "pk/p.png");
            // gone.png exists when it is added but is deleted right after addNode, so its node
            // points at a missing file.
            Export.Picture(dir, "pk/gone.png");
            File.WriteAllText(dir + "/n.txt", "hello");
            // Three bytes whose hex dump is checked below.
            File.WriteAllBytes(dir + "/d.bin", new byte[] { 1, 2, 0xAB });
            using (var form = Packer.Open())
            {
                var gpfrom = Pack.Tree(form).Nodes["tnGPFROM"];
                // addNode puts the folder and both files under GPFROM without a drop. The folder's
                // pictures are sorted, so gone.png is at index 0 and p.png at index 1.
                Priv.Call(form, "addNode", gpfrom, new[] { dir + "/pk", dir + "/n.txt", dir + "/d.bin" });
                File.Delete(dir + "/pk/gone.png");
                var pk = gpfrom.Nodes[0];
                // The format is set straight on the tag. Selecting a child must then bring the
                // folder's 6pk and Dither controls into step with it.
                Priv.Set(pk.Tag, "imageFormat", Fmt.Color6bitPackedDither);
                var picture = Priv.Get<PictureBox>(form, "pictureBoxPreview");
                var info = Priv.Get<TextBox>(form, "textBoxImageInfo");
                var text = Priv.Get<TextBox>(form, "textBoxPreview");

                Pack.Select(form, pk.Nodes[1]);
                Assert.True(Priv.Get<RadioButton>(form, "radioButton6pk").Checked && Priv.Get<CheckBox>(form, "checkBoxDither").Checked);
                Assert.EndsWith("Compensated Size\r\n2 x 1", info.Text);
                // The compensated picture is 2 x 1, but the preview image is 800 x 480, the size
                // of the module's frame.
                Assert.Equal(new Size(800, 480), picture.Image.Size);
                Assert.Equal(Color.FromArgb(192, 128, 64), ((Bitmap)picture.Image).GetPixel(0, 0));
                Pack.Select(form, pk.Nodes[0]);
                // The missing picture is replaced by a placeholder, which reports 800 x 480 as its
                // original size.
                Assert.StartsWith("Original Image Size\r\n800 x 480", info.Text);
                Pack.Select(form, gpfrom.Nodes[1]);
                Assert.Equal("hello", text.Text);
                Pack.Select(form, gpfrom.Nodes[2]);
                // Each byte is written as two uppercase hex digits, then "h" and a space: 1, 2 and
                // 0xAB give "01h 02h ABh ".
                Assert.Equal("01h 02h ABh ", text.Text);
                // With the pitch box empty, the next picture preview fails and says so at the top
                // of the info box.
                Priv.Get<TextBox>(form, "textBoxPitchX").Text = "";
                Pack.Select(form, pk.Nodes[1]);
                Assert.StartsWith("Preview Error\r\n", info.Text);
            }
        }

        // Save Tree writes the open .nor; loading it back gives the same tree, formats,
        // addresses and sizes, and names with a comma.
        [Fact]
        public void SavedTreeLoadsBackTheSame()
        {
            // nor starts as an empty file. Save Tree writes into it because saveFileName is set to
            // it below.
            string dir = Export.Folder(), nor = dir + "/t.nor", cwd = Environment.CurrentDirectory;
            Directory.CreateDirectory(dir + "/f");
            Export.Picture(dir, "f/p.png");
            File.WriteAllText(nor, "");
            using (var form = Packer.Open())
            {
                var tree = Pack.Tree(form);
                // "q,r.bmp" checks that a comma in a name survives the comma-separated tree file.
                Priv.Call(form, "addNode", tree.Nodes["tnGPRAM"], new[] { dir + "/f", Export.Picture(dir, "q,r.bmp") });
                var f = tree.Nodes["tnGPRAM"].Nodes[0].Tag;
                Priv.Set(f, "imageFormat", Fmt.Color12bitPackedDither);
                // 0x40 appears in the dump as "/64".
                Priv.Set(f, "startAddress", 0x40);
                Priv.Set(f, "width", 32);
                Priv.Set(f, "height", 16);
                // "100h" is 256, which shows as the GPRAM root's "/256" in the dump and comes back
                // in the box after loading.
                Priv.Get<TextBox>(form, "textBoxAddressGPRAM").Text = "100h";
                Priv.Set(form, "saveFileName", nor);
                try
                {
                    Pack.Item(form, "saveTreeToolStripMenuItem").PerformClick();
                }
                finally
                {
                    // Saving can change the current directory, so it is restored even if the save
                    // throws.
                    Environment.CurrentDirectory = cwd;
                }
                // The dump is taken before loadTree rebuilds the tree from the file, so the two
                // strings compare the saved tree with the loaded one.
                string saved = Pack.Dump(tree.Nodes);
                Priv.Call(form, "loadTree", nor);
                Assert.Equal(saved, Pack.Dump(tree.Nodes));
                // f's dump has no name because folders (image index 1) print none; p.png's name
                // follows the space after it.
                Assert.Contains("0 GPRAM tnGPRAM/256 NativeFormat 0x0|1 f /64 Color12bitPackedDither 32x16|2 p.png ", saved);
                Assert.Equal("100h", Priv.Get<TextBox>(form, "textBoxAddressGPRAM").Text);
            }
        }

        // Collect Files copies the tree's files into the chosen folder, mirroring the tree,
        // and saves the tree there with names relative to it; those names preview and collect again.
        // A file that can't be copied is reported and keeps its name; a picture already in its place
        // in the chosen folder stays.
        [Fact]
        public void CollectFilesCopiesIntoTheChosenFolder()
        {
            // One source folder and two separate destinations: one for the first collect and one
            // for the later collects.
            string dir = Export.Folder(), target = Export.Folder(), again = Export.Folder(), cwd = Environment.CurrentDirectory;
            Directory.CreateDirectory(dir + "/f");
            Export.Picture(dir, "f/p.png");
            File.WriteAllText(dir + "/t.nor", "");
            using (var form = Packer.Open())
            using (var user = new User { Folder = target })
            {
                var gpfrom = Pack.Tree(form).Nodes["tnGPFROM"];
                Priv.Call(form, "addNode", gpfrom, new[] { dir + "/f", Export.Picture(dir, "q.png") });
                var q = gpfrom.Nodes[1];
                // A text with a slash in it. Its copy fails, one message reports it, and q.Name
                // keeps the full source path.
                q.Text = "1/2.png";
                Priv.Set(form, "saveFileName", dir + "/t.nor");
                try
                {
                    Pack.Item(form, "copyFilesToWorkFolderToolStripMenuItem").PerformClick();
                    Assert.True(File.Exists(target + "/GPFROM/f/p.png"));
                    Assert.StartsWith(": Fail to copy file:", user.Said.Single());
                    Assert.Equal(dir + "/q.png", q.Name);
                    // After collecting, the node's Name is the path relative to the destination,
                    // starting with a backslash. The t.nor saved there holds that same name.
                    Assert.Equal(@"\GPFROM\f\p.png", gpfrom.Nodes[0].Nodes[0].Name);
                    Assert.Contains(@",p.png,\GPFROM\f\p.png,", File.ReadAllText(target + "/t.nor"));
                    // The relative name still resolves for the preview, which reads the 2 x 1
                    // picture.
                    Pack.Select(form, gpfrom.Nodes[0].Nodes[0]);
                    Assert.StartsWith("Original Image Size\r\n2 x 1", Priv.Get<TextBox>(form, "textBoxImageInfo").Text);
                    user.Folder = again;
                    // Collecting again starts from the relative names and still copies p.png into
                    // the second folder.
                    Pack.Item(form, "copyFilesToWorkFolderToolStripMenuItem").PerformClick();
                    Assert.True(File.Exists(again + "/GPFROM/f/p.png"));
                    // n.png is made inside the destination already, at the place its node maps to.
                    // The third collect into the same folder must leave it there.
                    Priv.Call(form, "addNode", gpfrom, new[] { Export.Picture(again, "GPFROM/n.png") });
                    Pack.Item(form, "copyFilesToWorkFolderToolStripMenuItem").PerformClick();
                    Assert.True(File.Exists(again + "/GPFROM/n.png"));
                }
                finally
                {
                    Environment.CurrentDirectory = cwd;
                }
            }
        }

        // Create Test Images writes four 256 x 256 BMPs on the desktop and says so.
        [Fact]
        public void TestImagesLandOnTheDesktop()
        {
            string desk = Export.Folder();
            // Points the desktop lookup at a fresh folder, so only the files this command writes
            // are found there.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desk);
            try
            {
                using (var form = Packer.Open())
                using (var user = new User())
                {
                    Pack.Item(form, "createTestPatternToolStripMenuItem").PerformClick();
                    Assert.Equal("GT Packer: Sample image files are ready for you on your desktop.", user.Said.Single());
                }
                // Exactly four files, sorted ordinally by name without extension.
                Assert.Equal("testGB testRB testRG testRGB", string.Join(" ", Directory.GetFiles(desk).Select(Path.GetFileNameWithoutExtension).OrderBy(n => n, StringComparer.Ordinal)));
                using (var rg = new Bitmap(desk + "/testRG.bmp"))
                    Assert.Equal(Color.FromArgb(200, 100, 0), rg.GetPixel(200, 100));
            }
            finally
            {
                // Clearing the variable sends later desktop lookups back to the normal desktop.
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", null);
            }
        }

        // 日本語 switches the texts and they stay when the window is activated again;
        // English switches back.
        [Fact]
        public void LanguageChoiceSwitchesTheTextsAndStays()
        {
            using (var form = Packer.Open())
            {
                // The File item is fetched once; its Text is read again after each switch, so the
                // same item must change in place.
                var file = Pack.Item(form, "fileToolStripMenuItem");
                Pack.Item(form, "japaneseToolStripMenuItem").PerformClick();
                Priv.Call(form, "FormPack_Activated", form, EventArgs.Empty);
                // After switching to Japanese and activating again, the English item is unchecked.
                Assert.Equal("ファイル(&F) False", file.Text + " " + Pack.Item(form, "englishToolStripMenuItem").Checked);
                Pack.Item(form, "englishToolStripMenuItem").PerformClick();
                Priv.Call(form, "FormPack_Activated", form, EventArgs.Empty);
                Assert.Equal("&File", file.Text);
            }
        }

        // About shows the file version.
        [Fact]
        public void AboutShowsTheVersion()
        {
            using (var form = Packer.Open())
            using (var user = new User())
            {
                Pack.Item(form, "aboutToolStripMenuItem").PerformClick();
                // The version is four dot-separated numbers after the "About GTOP: Version:"
                // prefix, followed by a line break.
                Assert.Matches(@"^About GTOP: Version:\d+\.\d+\.\d+\.\d+\r\n", user.Said.Single());
            }
        }

        // Reset VCOM USB Mapping, with no driver tool installed, says so.
        [Fact]
        public void ResetVcomSaysToolNotFound()
        {
            using (var form = Packer.Open())
            using (var user = new User())
            {
                Pack.Item(form, "vCOMMapClearToolStripMenuItem").PerformClick();
                // With no driver tool installed, exactly one message is shown.
                Assert.Equal(": Tool not found.", user.Said.Single());
            }
        }
    }

    /// <summary>
    /// Steps shared by the facts above. Each one reaches the form's private members by name through
    /// Priv.
    /// </summary>
    static class Pack
    {
        public static TreeView Tree(FormPack form) => Priv.Get<TreeView>(form, "treeView1");

        public static ToolStripMenuItem Item(FormPack form, string name) => Priv.Get<ToolStripMenuItem>(form, name);

        // Types into a box and leaves it.
        public static void Enter(FormPack form, string box, string text)
        {
            Priv.Get<TextBox>(form, box).Text = text;
            // The handler is found as the box name plus "_Leave", so every box passed in needs a
            // handler with that name.
            Priv.Call(form, box + "_Leave", form, EventArgs.Empty);
        }

        // Clicks a node and waits for its preview to finish.
        public static void Select(FormPack form, TreeNode node)
        {
            Tree(form).SelectedNode = node;
            // The click handler, not the SelectedNode setter, is what starts the preview.
            Priv.Call(form, "treeView1_Click", Tree(form), EventArgs.Empty);
            // Pumps the message loop every 10 ms, for up to 500 rounds (about five seconds), until
            // the info box is enabled again. If it never is, the method returns without failing,
            // and the fact's own assertions catch it.
            for (int i = 0; i < 500 && !Priv.Get<TextBox>(form, "textBoxImageInfo").Enabled; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        // Drops a dragged node on the middle of another (the form must be shown).
        public static void Drag(FormPack form, TreeNode node, TreeNode onto)
        {
            onto.EnsureVisible();
            var b = onto.Bounds;
            // Bounds are in tree client coordinates, while DragEventArgs carries screen
            // coordinates, so the node's centre is converted before the drop.
            var p = Tree(form).PointToScreen(new Point(b.X + b.Width / 2, b.Y + b.Height / 2));
            // The DataObject wraps the TreeNode itself. Move is passed as the effect, with all
            // effects allowed.
            Priv.Call(form, "treeView1_DragDrop", Tree(form), new DragEventArgs(new DataObject(node), 0, p.X, p.Y, DragDropEffects.All, DragDropEffects.Move));
        }

        // Each node's level, text, name (not a folder's), address, format and size, then its children.
        public static string Dump(TreeNodeCollection nodes) => string.Concat(nodes.Cast<TreeNode>().Select(n =>
            n.Level + " " + n.Text + " " + (n.ImageIndex == 1 ? "" : n.Name) + "/" + Priv.Get<int>(n.Tag, "startAddress") + " " + Priv.Get<Fmt>(n.Tag, "imageFormat")
            + " " + Priv.Get<int>(n.Tag, "width") + "x" + Priv.Get<int>(n.Tag, "height") + "|" + Dump(n.Nodes) + (n.Level == 0 ? "\n" : "")));
    }
}
