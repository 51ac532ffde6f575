/*
 * Handles the pack tree and its settings on this form: it turns paths dropped from Explorer into
 * tree nodes and controls node drags inside the tree. It also lists COM and USB devices for the
 * port combo box, checks the four start-address text boxes and packs ARGB colours into smaller bit
 * layouts. addNode walks the dropped paths and recurses into folders, choosing a node type and
 * icon for each entry from its extension and from where it lands. Any call to addNode, even one
 * that adds nothing, sets the shared treeChanged flag. getSizeOfImage loads an image and resolves
 * a relative path against saveFileName. It rotates, normalises and optionally resizes the image,
 * then passes the locked pixel bytes to colourConv and returns the size colourConv reports.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Management;

using System.Runtime.InteropServices;
using System.Windows.Forms;
using JaltaNex;


namespace GTOMP
{
    public partial class FormPack : System.Windows.Forms.Form
    {
        /// <summary>
        /// Drag&Dropされたpathツリーノードに挿入
        /// </summary>
        /// <param name="tree"></param>
        /// <param name="drags"></param>
        private void addNode(System.Windows.Forms.TreeNode tree, string[] drags)
        {
                        // Hide Don't touch content
            if (tree.Text == "Design_Folder")
            {
                // Nothing can be dropped onto the Design_Folder node itself, and the next check
                // also blocks the nodes directly beneath it; both checks run again in every
                // recursive call for a dropped folder.
                return;
            }

            // Hide Don't touch File
            if (tree.Level >= 1 && tree.Parent.Text == "Design_Folder")
            {
                // tree.Parent is read only when Level is at least 1, because && stops first for a
                // root node, whose Parent is null.
                return;
            }

            // Set before any path is examined, so the tree counts as changed even when every
            // dropped path is rejected with a message.
            treeChanged = true;

            // Each entry is handled on its own; one rejected file shows a message and the loop
            // goes on to the next.
            foreach (string dragpath in drags)
            {
                if (System.IO.File.Exists(dragpath))
                {
                    String path = dragpath;
                    String extension = "";
                    try
                    {
                        // With no dot, LastIndexOf returns -1, so the whole lower-cased path
                        // becomes the "extension", matches no named branch and can only reach the
                        // image test at the end.
                        extension = dragpath.Substring(dragpath.LastIndexOf(".") + 1).ToLower();
                    }
                    catch
                    {
                        string filename = dragpath.Substring(dragpath.LastIndexOf("\\") + 1);
                        System.Windows.Forms.MessageBox.Show("Error to fine file extention:" + filename);
                    }
                    // Becomes true only when a bin file is added as a numbered setting below;
                    // otherwise the bin falls back to a plain document node.
                    bool isadded = false;

                    // Binファイルがドラッグ＆ドロップされた場合
                    if (extension == "bin")
                    { 
                        // The setting check applies only when the drop target's text is exactly
                        // MACRO; a bin file dropped anywhere else is always a plain document.
                        if (tree.Text == "MACRO")
                        {
                            System.IO.FileInfo fi = new System.IO.FileInfo(path);

                            // Only files of exactly 1024 bytes are read and tested, so the file is
                            // never loaded for any other size.
                            if (fi.Length == 1024)
                            {
                                byte[] data = System.IO.File.ReadAllBytes(path);

                                String nameTPSetting;
                                // isTPSetting decides from the raw bytes and supplies the name
                                // that is shown in brackets in the node text.
                                bool istpf = isTPSetting(data, out nameTPSetting);

                                if (istpf)
                                {
                                    // Slots 1 to 4, stored at indexes 0 to 3, record which numbers
                                    // are already taken by sibling setting nodes.
                                    bool[] usedTPvalue = new bool[4];

                                    foreach (System.Windows.Forms.TreeNode node in tree.Nodes)
                                    {
                                        // Only siblings with ImageIndex 7 count, and only their
                                        // first character is checked, so "3:x.bin[..]" marks slot
                                        // 3 and a node numbered 5 (ImageIndex 8) marks nothing.
                                        if (node.ImageIndex == 7 && node.Text.Length > 0)
                                        {
                                            // 先頭が数値であるか
                                            if (int.TryParse(node.Text.Substring(0, 1), out int b))
                                            {
                                                if (b >= 1 && b <= 4)
                                                {
                                                    usedTPvalue[b - 1] = true;
                                                }
                                            }
                                        }
                                    }

                                    // These four steps find the lowest free slot. With slots 1 and
                                    // 3 taken, index moves to 1 on the first step, stays there
                                    // because index 1 is free, and becomes 2 after the final ++.
                                    int index = 0;
                                    if (usedTPvalue[index]) { index++; }
                                    if (usedTPvalue[index]) { index++; }
                                    if (usedTPvalue[index]) { index++; }
                                    if (usedTPvalue[index]) { index++; }
                                    // Turns the zero-based position into a one-based number: 1 to
                                    // 4 for a free slot, or 5 when all four are taken.
                                    index++;

                                    System.Windows.Forms.TreeNode tnTPsetting = new System.Windows.Forms.TreeNode(dragpath);
                                    tnTPsetting.Name = path;
                                    // Example text: "2:setup.bin[name]", with the slot number, the
                                    // file name and the name from isTPSetting.
                                    tnTPsetting.Text = index.ToString() + ":" + Path.GetFileName(dragpath) + "[" + nameTPSetting + "]";
                                    tnTPsetting.Tag = new Folder();
                                    // Numbered slots get image 7 and are counted by later drops; a
                                    // fifth setting gets image 8 and is never counted, so several
                                    // can share number 5.
                                    if (index >= 1 && index <= 4)
                                    {
                                        tnTPsetting.ImageIndex = 7;
                                    }
                                    else
                                    {
                                        tnTPsetting.ImageIndex = 8;
                                    }

                                    tree.Nodes.Add(tnTPsetting);

                                    isadded = true;
                                }
                            }
                        }

                        // その他はファイル
                        if (isadded == false)
                        {
                            // その他はファイル
                            System.Windows.Forms.TreeNode tn = new System.Windows.Forms.TreeNode(dragpath);
                            // Name keeps the full dropped path and Text only the file name; the
                            // same pattern is used for every file node below.
                            tn.Name = path;
                            tn.Text = System.IO.Path.GetFileName(dragpath);
                            tn.Tag = new Folder();
                            tn.ImageIndex = (int)FolderImage.Document;
                            tree.Nodes.Add(tn);
                        }
                    }
                    else if(extension == "hex" | extension == "mot")
                    {
                        // hex and mot files are accepted under any node that passed the
                        // Design_Folder checks, with no check of the target's image or root.
                        System.Windows.Forms.TreeNode tn = new System.Windows.Forms.TreeNode(dragpath);
                        tn.Name = path;
                        tn.Text = System.IO.Path.GetFileName(dragpath);
                        tn.Tag = new Folder();
                        tn.ImageIndex = (int)FolderImage.Document;
                        tree.Nodes.Add(tn);
                    }
                    else if(extension == "txt")
                    {
                        // Text files are accepted only when the drop target's ImageIndex is 5;
                        // otherwise the user is told and the file is skipped.
                        if (tree.ImageIndex == 5)
                        {
                            // GT-OLED Memory
                            System.Windows.Forms.TreeNode tn = new System.Windows.Forms.TreeNode(dragpath);
                            tn.Name = path;
                            tn.Text = System.IO.Path.GetFileName(dragpath);
                            tn.Tag = new Folder();
                            tn.ImageIndex = (int)FolderImage.Document;
                            tree.Nodes.Add(tn);
                        }
                        else
                        {
                            // not GT-OLED Memory
                            String filename = System.IO.Path.GetFileName(dragpath);
                            System.Windows.Forms.MessageBox.Show("\".txt\" file can be added to Memory only:" + filename);
                        }
                    }
                    else if(extension == "dat" || extension == "c" || extension == "cpp")
                    {
                        // dat, c and cpp files need a target with ImageIndex 6; the message names
                        // only .dat, but it is also shown for .c and .cpp.
                        if(tree.ImageIndex == 6)
                        {
                            // GT-OLED Memory
                            System.Windows.Forms.TreeNode tn = new System.Windows.Forms.TreeNode(dragpath);
                            tn.Name = path;
                            tn.Text = System.IO.Path.GetFileName(dragpath);
                            tn.Tag = new Folder();
                            tn.ImageIndex = (int)FolderImage.Document;
                            tree.Nodes.Add(tn);
                        }
                        else
                        {
                            // not GT-OLED Memory
                            String filename = System.IO.Path.GetFileName(dragpath);
                            System.Windows.Forms.MessageBox.Show("\".dat\" file can be added to Macro memory only:" + filename);
                        }
                    }
                    else if (extension == "otf" | extension == "fon" | extension == "ttf")
                    {
                        // Climbs to the top-level node so a font can land in any subfolder at any
                        // depth, as long as the root's text is FROM2.
                        System.Windows.Forms.TreeNode root = tree;
                        while (root.Level > 0)
                        {
                            root = root.Parent;
                        }
                        if (root.Text == "FROM2")
                        {
                            // GT-OLED FlashRom
                            System.Windows.Forms.TreeNode tn = new System.Windows.Forms.TreeNode(dragpath);
                            tn.Name = path;
                            tn.Text = System.IO.Path.GetFileName(dragpath);
                            tn.Tag = new Folder();
                            tn.ImageIndex = (int)FolderImage.Font;
                            tree.Nodes.Add(tn);
                        }
                        else
                        {
                            // not GT-OLED FlashRom
                            String filename = System.IO.Path.GetFileName(dragpath);
                            System.Windows.Forms.MessageBox.Show("Font file can be added to FROM2 only:" + filename);
                        }
                    }
                    // RAM,GPROMのみ
                    else if(tree.ImageIndex==5 || tree.ImageIndex==(int)FolderImage.Folder)
                    { 
                        // 画像として読み込めなければ画像ファイルではないと判定する
                        try
                        {
                            // Image.FromFile throws for any file GDI+ cannot decode, and the catch
                            // turns that into the "Not an Image File" message; Dispose releases
                            // the file before the node is added. When the target's ImageIndex is
                            // neither 5 nor the Folder image, a file with any other extension is
                            // skipped without a message.
                            Image tmpbitmap = Image.FromFile(dragpath);
                            PixelFormat pixelformat = tmpbitmap.PixelFormat;
                            int pixelformatbit = Image.GetPixelFormatSize(tmpbitmap.PixelFormat);
                            tmpbitmap.Dispose();

                            System.Windows.Forms.TreeNode tn = new System.Windows.Forms.TreeNode(dragpath);
                            tn.Name = path;
                            tn.Text = System.IO.Path.GetFileName(dragpath);
                            tn.Tag = new Folder();
                            tn.ImageIndex = (int)FolderImage.Image;
                            tree.Nodes.Add(tn);
                        }
                        catch
                        {
                            String filename = System.IO.Path.GetFileName(dragpath);
                            System.Windows.Forms.MessageBox.Show("Not an Image File:" + filename);
                        }
                    }
                }
                else if (System.IO.Directory.Exists(dragpath))
                {
                    // Folder
                    System.Windows.Forms.TreeNode tn = new System.Windows.Forms.TreeNode(dragpath);
                    // For folders, Name is the dropped directory path; the recursive calls below
                    // give each child its own full path.
                    tn.Name = dragpath;
                    tn.Text = System.IO.Path.GetFileName(dragpath);
                    tn.Tag = new Folder();
                    ((Folder)tn.Tag).imageFormat = ((Folder)tree.Tag).imageFormat;
                    ((Folder)tn.Tag).startAddress = -1;
                    // The new folder takes imageFormat from the target's Folder tag, so the
                    // target's Tag must hold a Folder. startAddress -1 is the same value
                    // addressValidate returns for a blank address.
                    tn.ImageIndex = (int)FolderImage.Folder;
                    // The folder node is attached before it is filled, so the font check in the
                    // recursive calls climbs through it to the memory root.
                    tree.Nodes.Add(tn);

                    // Subdirectories are added before files, each group sorted, so inside each
                    // folder node the subfolders come first in name order.
                    string[] fileEntries = System.IO.Directory.GetDirectories(dragpath);
                    Array.Sort(fileEntries);
                    addNode(tn, fileEntries);

                    fileEntries = System.IO.Directory.GetFiles(dragpath);
                    Array.Sort(fileEntries);
                    addNode(tn, fileEntries);
                }
                else
                {
                    // Reached for a path that is neither an existing file nor an existing
                    // directory, for example one deleted during the drag.
                    System.Windows.Forms.MessageBox.Show("File/Folder not found:" + dragpath);
                }
            }
        }

        // ドラッグ＆ドロップされた時の処理
        private void treeView1_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // ドラッグされているデータがTreeNode型か調べる
            if (e.Data.GetDataPresent(typeof(System.Windows.Forms.TreeNode)))
            {
                // Ctrlキーが押されているか
                if ((e.KeyState & 8) == 8 &&
                    (e.AllowedEffect & System.Windows.Forms.DragDropEffects.Copy) == System.Windows.Forms.DragDropEffects.Copy)
                {
                    // Ctrlキーが押されていればCopy
                    e.Effect = System.Windows.Forms.DragDropEffects.Copy;
                }
                else if ((e.AllowedEffect & System.Windows.Forms.DragDropEffects.Move) ==
                    System.Windows.Forms.DragDropEffects.Move)
                {
                    // 何も押されていなければMove
                    e.Effect = System.Windows.Forms.DragDropEffects.Move;
                }
                else
                {
                    // Neither copy nor move is allowed by the drag source, so the drop is refused.
                    e.Effect = System.Windows.Forms.DragDropEffects.None;
                }
            }

            // ドラッグされているデータをドロップしようとしているか調べる
            if (e.Effect != System.Windows.Forms.DragDropEffects.None)
            {
                // TreeViewを取得する;
                System.Windows.Forms.TreeView tv = (System.Windows.Forms.TreeView)sender;

                // ドロップ先のTreeNodeを取得する
                System.Windows.Forms.TreeNode dropNode = tv.GetNodeAt(
                    tv.PointToClient(new System.Drawing.Point(e.X, e.Y)));

                // ドロップ先TreeNodeがあるか調べる
                if (dropNode != null)
                {
                    // Don't touch content check / Don't touch files check
                    if (dropNode.Level < 1 
                        || (dropNode.Text != "Design_Folder" && dropNode.Parent.Text != "Design_Folder"))
                    {
                        // ドロップ先のTreeNodeを選択する
                        if (dropNode.IsSelected == false)
                        {
                            // Selecting the node under the cursor shows the user the drop target.
                            // Design_Folder and its direct children are never selected; Level < 1
                            // is tested first, so Parent is only read for non-root nodes.
                            tv.SelectedNode = dropNode;
                        }
                    }
                }
            }
        }

        // ドラッグ開始時の処理
        private void treeView1_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            // TreeViewを取得する
            System.Windows.Forms.TreeView tv = (System.Windows.Forms.TreeView)sender;

            // ドラッグされたTreeNodeを選択する
            tv.SelectedNode = (System.Windows.Forms.TreeNode)e.Item;
            // TreeViewにフォーカスを当てる
            tv.Focus();

            // Nodes two levels down whose parent is Design_Folder cannot be dragged; the click
            // above still selects and focuses them.
            if (!(tv.SelectedNode.Level == 2 && tv.SelectedNode.Parent.Text == "Design_Folder"))
            {
                // D&D処理を開始する
                tv.DoDragDrop(e.Item, System.Windows.Forms.DragDropEffects.All);
            }
        }

        #region COMポートのリストを更新
        /// <summary>
        /// Rebuilds the port list each time the combo box opens, so devices plugged in since the
        /// last opening appear.
        /// </summary>
        private void comboBoxPort_DropDown(object sender, EventArgs e)
        {
            // The result is also kept in comPorts. The combo items are replaced only when a list
            // came back; otherwise the old items stay.
            comPorts = GetDeviceNames();
            if (comPorts != null)
            {
                comboBoxPort.Items.Clear();
                foreach (string temp in comPorts)
                    comboBoxPort.Items.Add(temp);
            }

            // Runs whether or not the list changed, re-enabling the refresh button and restoring
            // the normal cursor.
            buttonPortRefresh.Enabled = true;
            Cursor.Current = Cursors.Default;
        }

        public string[] GetDeviceNames()
        {
            ArrayList deviceNames = new ArrayList();
            // Matches "COM" followed by one to three digits with no leading zero anywhere in the
            // name, for example "USB Serial Device (COM12)".
            System.Text.RegularExpressions.Regex comptn = new System.Text.RegularExpressions.Regex(@"(COM[1-9][0-9]?[0-9]?)");
            // Matches names that begin with GT800 or GT480, or with "WinUsb Device".
            System.Text.RegularExpressions.Regex usbptn = new System.Text.RegularExpressions.Regex(@"^GT800|^GT480|^WinUsb Device");

            ManagementClass mc = new ManagementClass("Win32_PnPEntity");

            ManagementObjectCollection mocvar = mc.GetInstances();

            // QuaretiaDisplayID is always the first entry, ahead of every device found.
            deviceNames.Add(QuaretiaDisplayID);

            foreach (ManagementObject managementObject in mocvar)
            {
                // Devices with no Name value are skipped.
                object captionValue = managementObject.GetPropertyValue("Name");
                if (captionValue != null)
                {
                    string name = captionValue.ToString();
                    // The COM pattern is tested first, so a name that matches both patterns is
                    // added plainly, with no DeviceID suffix.
                    if (comptn.IsMatch(name))
                    {
                        deviceNames.Add(name);
                    }
                    else if (usbptn.IsMatch(name))
                    {
                        // デバイスIDの22文字目以降を名前に付加する
                        String deviceid = managementObject.GetPropertyValue("DeviceID").ToString();
                        // Appends DeviceID from its 22nd character on. DeviceID must be at least
                        // 21 characters long, or Substring throws.
                        deviceNames.Add(name + deviceid.Substring(21));
                    }
                }
            }

            if (deviceNames.Count > 0)
            {
                // The untyped ArrayList is copied into a string array in the order the entries
                // were added.
                return (string[])deviceNames.ToArray(typeof(string));
            }
            else
                return null;
        }
        #endregion

        private string expANode(System.Windows.Forms.TreeNode treeNode, string nodes)
        {
            // Preorder walk: each node's Name is added before its children's, one per CRLF line;
            // root A with child B and grandchild C gives "A\r\nB\r\nC\r\n".
            nodes = nodes + treeNode.Name + "\r\n";

            foreach (System.Windows.Forms.TreeNode node in treeNode.Nodes)
            {
                nodes = expANode(node, nodes);
            }
            return nodes;
        }

        //　16進数入力値検査ルーチン
        private bool addressValidate(string adrs, out int address)
        {
            // A blank or whitespace-only box is valid and means "no address", reported as -1.
            if (adrs.Trim() == "")
            {
                address = -1;
                return true;
            }

            address = 0;

            // Parsing uses en-US so the result does not depend on the machine's regional settings.
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");
            adrs = adrs.Trim().ToLower();
            if(adrs.Length == 0)
            {
                return false;
            }
            // | binds tighter than &&, so both prefixes are tested only when the text has at least
            // three characters. "0x1a" and "&h1a" both give 26, while "0x" alone falls through to
            // the checks below and fails.
            if(adrs.Length >= 3 && adrs.Substring(0, 2) == "0x" | adrs.Substring(0, 2) == "&h")
            {
                if (int.TryParse(adrs.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier, ci, out address))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (adrs.Substring(adrs.Length - 1) == "h")
            {
                // A trailing h also marks hex: "1Ah", lower-cased to "1ah", parses "1a" as 26.
                if (int.TryParse(adrs.Substring(0, adrs.Length - 1), System.Globalization.NumberStyles.AllowHexSpecifier, ci, out address))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // NumberStyles.None accepts only plain digits, so "-5", "+5" and "1,000" are all
                // rejected.
                if (int.TryParse(adrs, System.Globalization.NumberStyles.None, ci, out address))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        // 開始アドレスが入力されている場合は16進数チェックを開始する
        private bool AddressesValid()
        {
            int value;

            // Only the pass/fail result is used; the parsed value is discarded, and checking stops
            // at the first invalid box.
            if (!(addressValidate(textBoxAddressImageRam.Text, out value))) { return false; }
            if (!(addressValidate(textBoxAddressFROM2.Text, out value))) { return false; }
            if (!(addressValidate(textBoxAddressGPRAM.Text, out value))) { return false; }
            if (!(addressValidate(textBoxAddressGPROM.Text, out value))) { return false; }

            return true;
        }

        /// <summary>
        /// Takes the top two bits of each 8-bit channel from 0xAARRGGBB. For 0xFFFF8040: red FF→3,
        /// green 80→2, blue 40→1, giving 0b011011 = 27. Alpha is dropped.
        /// </summary>
        private int get6bitColor(int argb)
        {
            // 各色2ビット
            // 0b bbgg rr
            return (argb & 0x00C00000) >> 22 | (argb & 0x0000C000) >> 12 | (argb & 0x000000C0) >> 2;
        }

        /// <summary>
        /// Keeps the high nibble of each channel with red lowest: 0xFF123456 gives red 1, green 3,
        /// blue 5, so the result is 0x531.
        /// </summary>
        private int get12bitColor(int argb)
        {
            // 各色4ビット
            // 0b bbbb gggg rrrr
            return (argb & 0x00F00000) >> 20 | (argb & 0x0000F000) >> 8 | (argb & 0x000000F0) << 4;
        }

        /// <summary>
        /// Swaps the red and blue bytes and drops alpha: 0xFF123456 becomes 0x563412.
        /// </summary>
        private int get24bitColor(int argb)
        {
            // 各色8ビット
            // 0b bbbb bbbb gggg gggg rrrr rrrr
            return (argb & 0x00FF0000) >> 16 | (argb & 0x0000FF00) | (argb & 0x000000FF) << 16;
        }

        private int getSizeOfImage(string path, GTModule.imageFormat format, out int XX, out int YY, int width, int height)
        {
            int size = 0;

            // A path with one leading backslash (not UNC) is relative to the saved pack file's
            // folder: with saveFileName "C:\proj\a.gtp", "\img\x.bmp" becomes "C:\proj\img\x.bmp".
            if (!path.StartsWith(@"\\") && path.StartsWith(@"\"))
            {
                // GetFullPath turns the backslashes into slashes under Mono, where libgdiplus opens the file.
                path = Path.GetFullPath(Path.GetDirectoryName(this.saveFileName) + path);
            }

            // file not found
            if (!File.Exists(path))
            {
                System.Windows.Forms.MessageBox.Show("File not found :" + path, "GTPacker",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                // A return of 0 with both out sizes 0 is how failures are reported to the caller,
                // here and in the catch below.
                size = 0; XX = 0; YY = 0;
            }
            else
            {
                Bitmap bmp = null;
                // file open error
                try
                {
                    // BMPファイルを開く
                    bmp = new Bitmap(path);

                    RotateFlipType rotate = RotateFlipType.RotateNoneFlipNone;
                    // 回転情報を取得する
                    foreach (PropertyItem propertyItem in bmp.PropertyItems)
                    {
                        // 回転情報を含むならば
                        if (propertyItem.Id == 274)
                        {
                            // Tag 274 is the EXIF Orientation tag. Only the first byte of its
                            // value is read, which holds small orientation codes in little-endian
                            // data.
                            switch (propertyItem.Value[0])
                            {
                                // Only codes 3, 6 and 8 change the image; mirror codes 2 and 4,
                                // code 7 and any other code leave it as loaded.
                                case 7:
                                    break;
                                // 180度回転
                                case 3:
                                    rotate = RotateFlipType.Rotate180FlipNone;
                                    break;
                                // 90度回転
                                case 6:
                                    rotate = RotateFlipType.Rotate90FlipNone;
                                    break;
                                // -90度回転
                                case 8:
                                    rotate = RotateFlipType.Rotate270FlipNone;
                                    break;
                                // 左右反転
                                case 2:
                                    break;
                                // 上下反転
                                case 4:
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    // Applied after the loop, so if several orientation tags are present only the
                    // last one counted sets the rotation.
                    bmp.RotateFlip(rotate);

                    // Every other pixel format is redrawn into 32bpp ARGB, so the pixel bytes
                    // copied below always come in 4-byte ARGB order.
                    if (bmp.PixelFormat != PixelFormat.Format32bppArgb)
                    {
                        Bitmap bmp32g = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format32bppArgb);

                        // libgdiplus reports 0 dpi for a BMP that holds none, and SetResolution refuses 0.
                        if (bmp.HorizontalResolution > 0 && bmp.VerticalResolution > 0)
                            bmp32g.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);

                        Graphics gg = Graphics.FromImage(bmp32g);
                        // DrawImage at a point scales by resolution; copying the source DPI above
                        // keeps the drawing at one-to-one pixels.
                        gg.DrawImage(bmp, 0, 0);
                        gg.Dispose();

                        bmp.Dispose();
                        bmp = bmp32g;
                        bmp32g = null;
                    }

                    // ピクセルピッチの縦横比
                    float pixelpicth = float.Parse(this.textBoxPitchY.Text) / float.Parse(this.textBoxPitchX.Text);

                    int width3;
                    int height3;
                    switch (this.comboBoxCompensate.SelectedIndex)
                    {
                        // 横幅を補正
                        case 0:
                            // Example: pitch Y 0.3 and X 0.2 give a ratio of 1.5, so a 100×40
                            // image is reported as 150×40.
                            width3 = (int)Math.Ceiling((double)(bmp.Width * pixelpicth));
                            height3 = bmp.Height;
                            break;
                        // 高さを補正
                        case 1:
                            width3 = bmp.Width;
                            // With the same ratio of 1.5, the height becomes ceil(40 / 1.5) =
                            // ceil(26.67) = 27, so 100×40 is reported as 100×27.
                            height3 = (int)Math.Ceiling((double)((float)bmp.Height / pixelpicth));
                            break;
                        // 補正なし
                        default:
                            width3 = bmp.Width;
                            height3 = bmp.Height;
                            break;
                    }

                    // The compensated sizes go only into XX and YY, which colourConv receives
                    // separately; the bitmap itself is not resized for compensation.
                    XX = width3;
                    YY = height3;

                    // Both width and height must be positive to apply an explicit size; it
                    // replaces the compensated sizes, and a single positive value is ignored.
                    if (width > 0 && height > 0)
                    {
                        // The using block disposes the original bitmap once the resized copy has
                        // been drawn from it.
                        using (Bitmap unscaled = bmp) { bmp = new Bitmap(unscaled, width, height); }
                        XX = width;
                        YY = height;
                    }

                    // NativeFormatはモジュールの色形式に置き換える
                    if (format == GTModule.imageFormat.NativeFormat)
                    {
                        // The NativeFormat choice is replaced by GT.NativeColorFormat before
                        // colourConv is called.
                        format = GT.NativeColorFormat;
                    }

                    BitmapData drawdata = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, bmp.PixelFormat);
                    // Stride can include row padding, so the buffer holds Stride × Height bytes,
                    // not Width × 4 × Height.
                    byte[] data = new byte[drawdata.Stride * bmp.Height];
                    Marshal.Copy(drawdata.Scan0, data, 0, data.Length);

                    // colourConv receives the copied bytes, the row stride and the target sizes,
                    // and its return value becomes this method's result.
                    size = this.colourConv(format, ref bmp, XX, YY, drawdata.Stride, ref data, path);

                    // The bits stay locked while colourConv runs and are unlocked only after it
                    // returns.
                    bmp.UnlockBits(drawdata);
                    bmp.Dispose();
                }
                catch
                {
                    // bmp is still null if the Bitmap constructor itself threw, hence the
                    // null-conditional Dispose.
                    bmp?.Dispose();
                    System.Windows.Forms.MessageBox.Show("Error found during :" + path, "GTPacker",
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    size = 0; XX = 0; YY = 0;
                }
            }
            // 0 means the file was missing or could not be processed; otherwise it is the value
            // reported by colourConv.
            return size;
        }
    }
}
