/*
 * Copies the files named by a tree of folder, image, document and font nodes into the shared byte
 * array memoryImage at the running cursor memoryAddress, and writes a hex-addressed text map of
 * the layout into Map, with the display command bytes for each item. packSizeSum and
 * packAndGetEndAddress walk the tree recursively in the same way. The second also honours
 * per-folder start addresses and records each used range as a start/end pair in usedMemList;
 * checkUsedMemList reads pairs in that form. The file readers copy bytes at memoryAddress and
 * return a length, and the caller advances the cursor.
 */
namespace GTOMP {
    public partial class FormPack : System.Windows.Forms.Form {

        /// <summary>
        /// Copies a .bin or .txt file into memoryImage starting at memoryAddress and returns its
        /// length in bytes. memoryAddress itself is left unchanged, so the caller must add the
        /// result. A missing file, a .hex or .mot file, any other extension and any error all give
        /// 0. Every one of those cases shows a message box first, except an unlisted extension.
        /// </summary>
        private int getSizeOfDocument(
            string path,
            JaltaNex.GTModule.imageFormat format
            ) {
            // A path starting with one backslash, but not a UNC path starting with two, is taken
            // as relative to the folder of saveFileName. For example, with saveFileName
            // C:\work\pack.dat, \img\a.bin becomes C:\work\img\a.bin.
            if (!path.StartsWith(@"\\")
                && path.StartsWith(@"\")) {
                path = System.IO.Path.GetDirectoryName(this.saveFileName) + path;
            }
            if (!System.IO.File.Exists(path)) {
                System.Windows.Forms.MessageBox.Show(
                    "File not found :" + path,
                    "GTPacker",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand
                    );
                // Returning 0 makes the tree walkers add nothing to sum or to the cursor for this
                // node.
                return 0;
            }
            try {
                string s;
                // The extension is whatever follows the last dot, lowercased, so Data.BIN selects
                // the bin case. A name without a dot yields the whole path, matches no case and
                // falls through to the final return 0.
                switch (s = path.Substring(path.LastIndexOf(".") + 1).ToLower()) {
                    case "bin":
                    case "txt":
                        int size;
                        System.IO.FileStream reader;
                        try {
                            reader = new System.IO.FileStream(
                                path,
                                System.IO.FileMode.Open,
                                System.IO.FileAccess.Read
                                );
                            // Length is cast to int and the whole file is read in one call at
                            // memoryAddress. If memoryImage has too little room after
                            // memoryAddress, Read throws, the message below is shown, and the file
                            // length is still returned.
                            size = (int)reader.Length;
                            try {
                                reader.Read(this.memoryImage, this.memoryAddress, size);
                            } catch {
                                System.Windows.Forms.MessageBox.Show(
                                    "Fail to read file. File maybe too large.\r\n" + path.Substring(path.LastIndexOf("\\") + 1)
                                    );
                            }
                            // The stream is closed on both the read-success and read-failure
                            // paths, because the inner catch does not leave this block.
                            reader.Close();
                        } catch (System.IO.FileNotFoundException) {
                            // File not found
                            System.Windows.Forms.MessageBox.Show(
                                "Fail to open:" + path,
                                "GT Packer",
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Hand
                                );
                            // Only a FileNotFoundException is caught here. Any other exception
                            // from opening goes to the outer catch, which shows its own message
                            // and also ends at return 0.
                            size = 0;
                        }
                        return size;
                    // Both .hex and .mot only show a message; nothing is written to memory and the
                    // size is 0.
                    case "hex":
                        System.Windows.Forms.MessageBox.Show("Under construction: " + path);
                        return 0;
                    case "mot":
                        System.Windows.Forms.MessageBox.Show("Under construction: " + path);
                        return 0;
                }
            } catch {
                System.Windows.Forms.MessageBox.Show("ERROR to open file:" + path);
            }
            return 0;
        }

        /// <summary>
        /// Copies a font file into memoryImage at memoryAddress and returns its length, using the
        /// same relative-path rule as for documents. There is no extension check and no existence
        /// check; a file that cannot be opened shows a message and gives 0. memoryAddress is not
        /// moved here, so the caller decides when the font's bytes count as used.
        /// </summary>
        private int getSizeOfFont(
            string path,
            JaltaNex.GTModule.imageFormat format
            ) {
            if (!path.StartsWith(@"\\")
                && path.StartsWith(@"\")) {
                path = System.IO.Path.GetDirectoryName(this.saveFileName) + path;
            }
            try {
                System.IO.FileStream reader = new System.IO.FileStream(
                    path,
                    System.IO.FileMode.Open,
                    System.IO.FileAccess.Read
                    );
                int size = (int)reader.Length;
                try {
                    // If the file does not fit in memoryImage after memoryAddress, Read throws,
                    // the message names only the file part of the path, and the full length is
                    // still returned below.
                    reader.Read(this.memoryImage, this.memoryAddress, size);
                } catch {
                    System.Windows.Forms.MessageBox.Show(
                        "Fail to read file. File maybe too large.\r\n" + path.Substring(path.LastIndexOf("\\") + 1)
                        );
                }
                reader.Close();
                return size;
            } catch {
                System.Windows.Forms.MessageBox.Show(
                    "Fail to open:" + path,
                    "GT Packer",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand
                    );
            }
            return 0;
        }

        /// <summary>
        /// Lays out the children of treenode at memoryAddress, one level deeper than nest, and
        /// returns the bytes they take. That count includes any packed index table and every nested
        /// folder. Child folders are always laid out in line at the current cursor. Each child also
        /// advances the progress bar.
        /// </summary>
        private int packSizeSum(
            System.Windows.Forms.TreeNode treenode,
            int nest,
            int startAddress
            ) {
            int sum = 0;
            nest++;
            // Indent for map lines is four spaces per level, so a call made with nest 0 indents by
            // 4 and its subfolders by 8.
            string spc = new string(' ', nest * 4);
            // The folder's Tag holds the image format and default image size for its children.
            // NativeFormat is replaced by the display's own format, so table entries and map lines
            // show a concrete format.
            JaltaNex.GTModule.imageFormat imgFormat = ((Folder)treenode.Tag).imageFormat;
            if (imgFormat == JaltaNex.GTModule.imageFormat.NativeFormat) {
                imgFormat = this.GT.NativeColorFormat;
            }
            int imgWidth = ((Folder)treenode.Tag).width;
            int imgHeight = ((Folder)treenode.Tag).height;
            // A non-positive width or height clears both to 0, and that pair is what
            // getSizeOfImage receives as the folder default.
            if (imgWidth <= 0 || imgHeight <= 0) {
                imgWidth = imgHeight = 0;
            }
            bool blnPack = false;
            int packIndex = -1;
            // b and l receive each command's bytes and its length, which are then listed in the
            // map.
            byte[] b;
            int l;
            // For the four packed formats listed here, the folder begins with an index table of 16
            // bytes per image child, zeroed now and filled in as each image is placed. For
            // example, 3 image children reserve 48 bytes, sum starts at 48, and memoryAddress
            // moves past the table.
            if ((imgFormat == JaltaNex.GTModule.imageFormat.MonochromePacked)
                | (imgFormat == JaltaNex.GTModule.imageFormat.Color6bitPacked)
                | (imgFormat == JaltaNex.GTModule.imageFormat.Color12bitPacked)
                | (imgFormat == JaltaNex.GTModule.imageFormat.Color24Packed)) {
                blnPack = true;
                packIndex = 0;
                Map.Append(memoryAddress.ToString("X8") + "h" + spc + "Pakaged image index table");
                foreach (System.Windows.Forms.TreeNode thisNode in treenode.Nodes) {
                    if (thisNode.ImageIndex == (int)JaltaNex.FolderImage.Image) {
                        packIndex++;
                    }
                }
                sum = packIndex * 16;
                Map.Append("  " + packIndex.ToString() + " images.\r\n");
                for (int i = 0; i < packIndex * 16; i++) {
                    this.memoryImage[this.memoryAddress++] = 0;
                }
                // packIndex was used to count the images; it now restarts at 0 as the index of the
                // next table entry to fill.
                packIndex = 0;
            }
            foreach (System.Windows.Forms.TreeNode thisNode in treenode.Nodes) {
                // Percent done over the whole tree: countNode 3 of numberOfNodes 12 gives 25,
                // clamped to the bar's range. Refresh repaints the form so the bar moves while
                // this loop runs.
                int pc = ++this.countNode * 100 / this.numberOfNodes;
                if (pc < this.toolStripProgressBar1.Minimum) {
                    pc = this.toolStripProgressBar1.Minimum;
                }
                if (pc > this.toolStripProgressBar1.Maximum) {
                    pc = this.toolStripProgressBar1.Maximum;
                }
                this.toolStripProgressBar1.Value = pc;
                this.Refresh();
                // The node's icon index decides its kind: folder, image, document, font or design.
                switch (thisNode.ImageIndex) {
                    case (int)JaltaNex.FolderImage.Folder:
                        this.Map.Append(this.memoryAddress.ToString("X8") + "h" + spc + thisNode.Text + "\r\n");
                        sum = sum + this.packSizeSum(thisNode, nest, startAddress);
                        break;
                    case (int)JaltaNex.FolderImage.Image:
                        int size;
                        int imageWidth, imageHeight;
                        // Below, the image is addressed as memoryAddress - size, so it is taken to
                        // end at the cursor after this call. The out parameters give the width and
                        // height written to the table and the map.
                        size = this.getSizeOfImage(thisNode.Name, imgFormat, out imageWidth, out imageHeight, imgWidth, imgHeight);
                        if (blnPack) {
                            // Same table arithmetic as the packed case in packAndGetEndAddress; here
                            // the table is counted in sum at 137.
                            long index = this.memoryAddress - sum - size + packIndex * 16;
                            // Entry layout: bytes 0-3 hold sum big-endian, which is the image's
                            // offset from the table start. Bytes 4-5 are skipped, 6-7 hold the
                            // width and 8-9 the height, both big-endian, and byte 10 holds the
                            // format. Bytes 11-15 keep the zeros written earlier.
                            this.memoryImage[index++] = (byte)(sum >> 24);
                            this.memoryImage[index++] = (byte)(sum >> 16);
                            this.memoryImage[index++] = (byte)(sum >> 8);
                            this.memoryImage[index++] = (byte)(sum);
                            index = index + 2;
                            this.memoryImage[index++] = (byte)(imageWidth >> 8);
                            this.memoryImage[index++] = (byte)(imageWidth);
                            this.memoryImage[index++] = (byte)(imageHeight >> 8);
                            this.memoryImage[index++] = (byte)(imageHeight);
                            this.memoryImage[index++] = (byte)(imgFormat);
                            if (packIndex >= 0) {
                                this.Map.Append(
                                    "        " + spc + thisNode.Text + " index=" + packIndex.ToString()
                                    + " offset = " + sum.ToString("X8") + "h X = " + imageWidth.ToString()
                                    + " Y = " + imageHeight.ToString() + " fmt = " + imgFormat.ToString()
                                    + "(" + ((byte)(imgFormat)).ToString("X2") + "h)"
                                    + "\r\n"
                                    );
                                // rootNode picks the memory target for the display command, built
                                // from the table start memoryAddress - sum - size, this entry's
                                // index and NativeFormat. Any other rootNode lists no command
                                // bytes.
                                switch (this.rootNode) {
                                    case JaltaNex.GTModule.memoryType.ImageRam:
                                        b = this.GT.packagedDownloadedBitImageDisplay(
                                            JaltaNex.GTModule.memory.RAM, this.memoryAddress - sum - size, packIndex,
                                            JaltaNex.GTModule.imageFormat.NativeFormat, out l
                                            );
                                        this.Map.Append("        " + spc + "[");
                                        for (int i = 0; i < l; i++) {
                                            this.Map.Append(b[i].ToString("X2") + "h ");
                                        }
                                        this.Map.Append("]\r\n");
                                        break;
                                    case JaltaNex.GTModule.memoryType.FROM2:
                                        b = this.GT.packagedDownloadedBitImageDisplay(
                                            JaltaNex.GTModule.memory.FROM2, this.memoryAddress - sum - size, packIndex,
                                            JaltaNex.GTModule.imageFormat.NativeFormat, out l
                                            );
                                        this.Map.Append("        " + spc + "[");
                                        for (int i = 0; i < l; i++) {
                                            this.Map.Append(b[i].ToString("X2") + "h ");
                                        }
                                        this.Map.Append("]\r\n");
                                        break;
                                }
                            }
                            packIndex++;
                        } else {
                            this.Map.Append(
                                (this.memoryAddress - size).ToString("X8") + "h" + spc + "Image:    " + thisNode.Text
                                + " X=" + imageWidth.ToString()
                                + " Y=" + imageHeight.ToString()
                                + " format=" + imgFormat.ToString() + "(" + ((byte)(imgFormat)).ToString("X2") + "h)"
                                + "\r\n"
                                );
                            // Monochrome widths are rounded up to a multiple of 8 (13 becomes 16);
                            // other formats pass the width unchanged. The command then clips width
                            // and height to the screen size GT.X by GT.Y.
                            int bytesPerLine = imageWidth;
                            if (imgFormat == JaltaNex.GTModule.imageFormat.Monochrome
                                | imgFormat == JaltaNex.GTModule.imageFormat.MonochromePacked) {
                                bytesPerLine = (bytesPerLine + 7) & 0x7ffffff8;
                            }
                            switch (this.rootNode) {
                                case JaltaNex.GTModule.memoryType.ImageRam:
                                    b = this.GT.downloadedBitImageDisplay(
                                        JaltaNex.GTModule.memory.RAM, this.memoryAddress - size,
                                        bytesPerLine, System.Math.Min(imageWidth, this.GT.X),
                                        System.Math.Min(imageHeight, this.GT.Y),
                                        imgFormat, out l
                                        );
                                    this.Map.Append("         " + spc + "[");
                                    for (int i = 0; i < l; i++) {
                                        this.Map.Append(b[i].ToString("X2") + "h ");
                                    }
                                    this.Map.Append("]\r\n");
                                    break;
                                case JaltaNex.GTModule.memoryType.FROM2:
                                    b = this.GT.downloadedBitImageDisplay(
                                        JaltaNex.GTModule.memory.FROM2, this.memoryAddress - size,
                                        bytesPerLine, System.Math.Min(imageWidth, this.GT.X),
                                        System.Math.Min(imageHeight, this.GT.Y),
                                        imgFormat, out l
                                        );
                                    this.Map.Append("         " + spc + "[");
                                    for (int i = 0; i < l; i++) {
                                        this.Map.Append(b[i].ToString("X2") + "h ");
                                    }
                                    this.Map.Append("]\r\n");
                                    break;
                            }
                        }
                        // The image adds to sum only after its entry is written, so each entry's
                        // offset is the image's distance from the table start.
                        sum = sum + size;
                        break;
                    case (int)JaltaNex.FolderImage.Document:
                        // The document is copied at the cursor, and the map line shows that start
                        // address; only then is the cursor advanced by the returned size.
                        size = this.getSizeOfDocument(thisNode.Name, imgFormat);
                        this.Map.Append(
                            this.memoryAddress.ToString("X8") + "h" + spc + "Document: " + thisNode.Text
                            + " size =" + size.ToString("X8") + "h"
                            + "\r\n"
                            );
                        sum = sum + size;
                        this.memoryAddress = this.memoryAddress + size;
                        break;
                    case (int)JaltaNex.FolderImage.Font:
                        // Fonts are placed only under a FROM2 root; under any other root nothing
                        // is copied and the map just notes the font.
                        if (this.rootNode == JaltaNex.GTModule.memoryType.FROM2) {
                            size = this.getSizeOfFont(thisNode.Name, imgFormat);
                            this.memoryAddress = this.memoryAddress + size;
                            this.Map.Append(
                                (this.memoryAddress - size).ToString("X8") + "h" + spc + "Font:     " + thisNode.Text
                                + " size =" + size.ToString("X8") + "h"
                                + "\r\n"
                                );
                            // After the font bytes, the map lists five commands for using it: the
                            // UTF-8 character table, the user font address and size, the
                            // user-supplied outline font type, the outline font size mode and the
                            // outline font size.
                            b = this.GT.characterTableType(JaltaNex.GTModule.characterTable.UTF8, out l);
                            this.Map.Append("        Character table type\r\n        " + spc + "{");
                            for (int i = 0; i < l; i++) {
                                this.Map.Append(b[i].ToString("X2") + "h ");
                            }
                            this.Map.Append("}\r\n");
                            // The address has already moved past the font, so its start is
                            // memoryAddress - size.
                            b = this.GT.UserFontAddAndSize(this.memoryAddress - size, size, out l);
                            this.Map.Append("//      User Font Address and Size Set\r\n        " + spc + "{");
                            for (int i = 0; i < l; i++) {
                                this.Map.Append(b[i].ToString("X2") + "h ");
                            }
                            this.Map.Append("}\r\n");
                            b = this.GT.outlineFontTypeSelect(JaltaNex.GTModule.outlineFontType.UserSuppliedFont, out l);
                            this.Map.Append("//      Outline Font Type Select\r\n        " + spc + "{");
                            for (int i = 0; i < l; i++) {
                                this.Map.Append(b[i].ToString("X2") + "h ");
                            }
                            this.Map.Append("}\r\n");
                            b = this.GT.fontSizeSelect(JaltaNex.GTModule.fontSize.OutlineFont, out l);
                            this.Map.Append("//      Font Size Selction\r\n        " + spc + "{");
                            for (int i = 0; i < l; i++) {
                                this.Map.Append(b[i].ToString("X2") + "h ");
                            }
                            this.Map.Append("}\r\n");
                            b = this.GT.outlineFontSize(0, 0, 0, 0, out l);
                            this.Map.Append("//      Outline Font Size\r\n        " + spc + "{");
                            for (int i = 0; i < l; i++) {
                                this.Map.Append(b[i].ToString("X2") + "h ");
                            }
                            this.Map.Append("}\r\n");
                            sum = sum + size;
                        } else {
                            this.Map.Append("        " + thisNode.Text + ": Outline font can be stored in FROM2 only\r\n");
                        }
                        break;
                    // Design nodes and any kind not listed add nothing and take no memory.
                    default: // folder_image.Design
                        break;
                }
            }
            // sum is this folder's total bytes: the table, images, documents, fonts and nested
            // folders.
            return sum;
        }

        /// <summary>
        /// Lays out the children of treenode like packSizeSum, but returns the highest address used
        /// in the subtree (inclusive) rather than a byte count. Each index table, image, document
        /// and font is also pushed as an inclusive start/end pair into usedMemList. Child folders
        /// with a positive startAddress in their Tag are placed at that address instead of in line.
        /// The packed set here also includes three dither formats.
        /// </summary>
        private int packAndGetEndAddress(
            System.Windows.Forms.TreeNode treenode,
            int nest,
            int startAddress
            ) {
            // endAddress only grows through Math.Max. Starting it at startAddress means a folder
            // with nothing placed returns that address.
            int endAddress = startAddress;
            int sum = 0;
            nest++;
            string spc = new string(' ', nest * 4);
            JaltaNex.GTModule.imageFormat imgFormat = ((Folder)treenode.Tag).imageFormat;
            if (imgFormat == JaltaNex.GTModule.imageFormat.NativeFormat) {
                imgFormat = this.GT.NativeColorFormat;
            }
            int imgWidth = ((Folder)treenode.Tag).width;
            int imgHeight = ((Folder)treenode.Tag).height;
            if (imgWidth <= 0 || imgHeight <= 0) {
                imgWidth = imgHeight = 0;
            }
            bool blnPack = false;
            int packIndex = -1;
            byte[] b;
            int l;
            if ((imgFormat == JaltaNex.GTModule.imageFormat.MonochromePacked)
                | (imgFormat == JaltaNex.GTModule.imageFormat.Color6bitPacked)
                | (imgFormat == JaltaNex.GTModule.imageFormat.Color12bitPacked)
                | (imgFormat == JaltaNex.GTModule.imageFormat.Color24Packed)
                | (imgFormat == JaltaNex.GTModule.imageFormat.MonochromePackedDither)
                | (imgFormat == JaltaNex.GTModule.imageFormat.Color6bitPackedDither)
                | (imgFormat == JaltaNex.GTModule.imageFormat.Color12bitPackedDither)
                ) {
                blnPack = true;
                packIndex = 0;
                this.Map.Append(memoryAddress.ToString("X8") + "h" + spc + "Pakaged image index table");
                foreach (System.Windows.Forms.TreeNode thisNode in treenode.Nodes)
                {
                    if (thisNode.ImageIndex == (int)JaltaNex.FolderImage.Image) {
                        packIndex++;
                    }
                }
                // The table is recorded as one inclusive pair; with no image children this pushes
                // the start and start - 1.
                sum = packIndex * 16;
                this.usedMemList.Add(this.memoryAddress);
                this.usedMemList.Add(this.memoryAddress + sum - 1);
                this.Map.Append("  " + packIndex.ToString() + " images.\r\n");
                for (int i = 0; i < packIndex * 16; i++) {
                    this.memoryImage[this.memoryAddress++] = 0; // set the packaged image index table
                }
                packIndex = 0;
            }
            foreach (System.Windows.Forms.TreeNode thisNode in treenode.Nodes)
            {
                int pc = ++this.countNode * 100 / this.numberOfNodes;
                if (pc < this.toolStripProgressBar1.Minimum) {
                    pc = this.toolStripProgressBar1.Minimum;
                }
                if (pc > this.toolStripProgressBar1.Maximum) {
                    pc = this.toolStripProgressBar1.Maximum;
                }
                this.toolStripProgressBar1.Value = pc;
                this.Refresh();
                switch (thisNode.ImageIndex) {
                    case (int)JaltaNex.FolderImage.Design:
                        break;
                    case (int)JaltaNex.FolderImage.Folder:
                        // startAdd saves the cursor, so a folder with its own address can be
                        // placed there and the cursor restored afterwards; later siblings then
                        // continue in line. startAddress is overwritten as well, and that value
                        // reaches the recursive call and later sibling folders.
                        int startAdd = this.memoryAddress;
                        bool blnSetAddress = false;
                        if (((Folder)thisNode.Tag).startAddress > 0) {
                            startAddress = this.memoryAddress = ((Folder)thisNode.Tag).startAddress;
                            blnSetAddress = true;
                        }
                        this.Map.Append(this.memoryAddress.ToString("X8") + "h" + spc + thisNode.Text + "\r\n");
                        // packAndGetEndAddress returns the last used address, not a size. sum counts
                        // the bytes laid down in this folder's run: a folder packed in line adds
                        // how far it moved memoryAddress, one at its own address adds nothing.
                        int folderEnd = this.packAndGetEndAddress(thisNode, nest, startAddress);
                        sum += blnSetAddress ? 0 : this.memoryAddress - startAdd;
                        endAddress = System.Math.Max(endAddress, folderEnd);
                        // Restoring the cursor means an out-of-line folder takes no room in this
                        // run; it shows only through folderEnd in endAddress.
                        if (blnSetAddress) {
                            this.memoryAddress = startAdd;
                        }
                        break;
                    case (int)JaltaNex.FolderImage.Image:
                        // The start is recorded before getSizeOfImage, so the cursor's move can be
                        // measured from this entry.
                        this.usedMemList.Add(this.memoryAddress);
                        // Inside a folder whose text is Design_Folder, each image uses its own Tag
                        // size rather than the folder's. The assignment also carries to later
                        // siblings, which share that parent anyway.
                        if (thisNode.Parent.Text == "Design_Folder") {
                            imgWidth = ((Folder)thisNode.Tag).width;
                            imgHeight = ((Folder)thisNode.Tag).height;
                        }
                        int size;
                        int imageWidth, imageHeight;
                        size = this.getSizeOfImage(thisNode.Name, imgFormat, out imageWidth, out imageHeight, imgWidth, imgHeight);
                        // A zero result only adds a note to the map; placement of the remaining
                        // children continues.
                        if (size == 0) {
                            this.Map.Append("//  Fail to Open file.\r\n");
                        }
                        // The size becomes how far the cursor moved from the start recorded above,
                        // replacing the returned value, and the inclusive end is pushed. For
                        // example, start 0x1000 and cursor 0x1400 give size 0x400 and the pair
                        // 0x1000, 0x13FF.
                        size = this.memoryAddress - (int)this.usedMemList[this.usedMemList.Count - 1];
                        this.usedMemList.Add(this.memoryAddress - 1);
                        endAddress = System.Math.Max(endAddress, memoryAddress - 1);
                        if (blnPack) {
                            // index is the table start T plus 16 per entry. With two images, the
                            // first 100 bytes long, the cursor after the first is T + 32 + 100 and
                            // sum is 32, so index is T. After the second, sum is 132 and index is
                            // T + 16, and the entry stores offset 0x84.
                            long index = this.memoryAddress - sum - size + packIndex * 16;
                            this.memoryImage[index++] = (byte)(sum >> 24);
                            this.memoryImage[index++] = (byte)(sum >> 16);
                            this.memoryImage[index++] = (byte)(sum >> 8);
                            this.memoryImage[index++] = (byte)(sum);
                            index = index + 2;
                            this.memoryImage[index++] = (byte)(imageWidth >> 8);
                            this.memoryImage[index++] = (byte)(imageWidth);
                            this.memoryImage[index++] = (byte)(imageHeight >> 8);
                            this.memoryImage[index++] = (byte)(imageHeight);
                            this.memoryImage[index++] = (byte)(imgFormat);
                            if (packIndex >= 0) {
                                this.Map.Append(
                                    "        " + spc + thisNode.Text + " index=" + packIndex.ToString()
                                    + " offset = " + sum.ToString("X8") + "h X = " + imageWidth.ToString()
                                    + " Y = " + imageHeight.ToString() + " fmt = " + imgFormat.ToString()
                                    + "(" + ((byte)(imgFormat)).ToString("X2") + "h)"
                                    + "\r\n"
                                    );
                                // The command here gets the folder's format as stored in its Tag,
                                // which may still be NativeFormat, rather than the substituted
                                // imgFormat.
                                switch (this.rootNode) {
                                    case JaltaNex.GTModule.memoryType.ImageRam:
                                        b = this.GT.packagedDownloadedBitImageDisplay(
                                            JaltaNex.GTModule.memory.RAM,
                                            this.memoryAddress - sum - size, packIndex,
                                            ((Folder)treenode.Tag).imageFormat, out l
                                            );
                                        this.Map.Append("        " + spc + "[");
                                        for (int i = 0; i < l; i++) {
                                            this.Map.Append(b[i].ToString("X2") + "h ");
                                        }
                                        this.Map.Append("]\r\n");
                                        break;
                                    case JaltaNex.GTModule.memoryType.FROM2:
                                        b = this.GT.packagedDownloadedBitImageDisplay(
                                            JaltaNex.GTModule.memory.FROM2,
                                            this.memoryAddress - sum - size, packIndex,
                                            ((Folder)treenode.Tag).imageFormat, out l
                                            );
                                        this.Map.Append("        " + spc + "[");
                                        for (int i = 0; i < l; i++) {
                                            this.Map.Append(b[i].ToString("X2") + "h ");
                                        }
                                        this.Map.Append("]\r\n");
                                        break;
                                }
                            }
                            packIndex++;
                        } else {
                            this.Map.Append(
                                (this.memoryAddress - size).ToString("X8") + "h"
                                + spc + "Image:    " + thisNode.Text + " X=" + imageWidth.ToString() + " Y=" + imageHeight.ToString()
                                + " format=" + imgFormat.ToString() + "(" + ((byte)(imgFormat)).ToString("X2") + "h)"
                                + "\r\n"
                                );
                            // Same monochrome rounding as in packSizeSum; for example, a width of
                            // 1 becomes 8.
                            int bytesPerLine = imageWidth;
                            if (imgFormat == JaltaNex.GTModule.imageFormat.Monochrome
                                | imgFormat == JaltaNex.GTModule.imageFormat.MonochromePacked) {
                                bytesPerLine = (bytesPerLine + 7) & 0x7ffffff8;
                            }
                            switch (this.rootNode) {
                                case JaltaNex.GTModule.memoryType.ImageRam:
                                    b = this.GT.downloadedBitImageDisplay(
                                        JaltaNex.GTModule.memory.RAM,
                                        this.memoryAddress - size,
                                        bytesPerLine,
                                        System.Math.Min(imageWidth, this.GT.X), System.Math.Min(imageHeight, this.GT.Y),
                                        imgFormat, out l
                                        );
                                    this.Map.Append("         " + spc + "[");
                                    for (int i = 0; i < l; i++) {
                                        this.Map.Append(b[i].ToString("X2") + "h ");
                                    }
                                    this.Map.Append("]\r\n");
                                    break;
                                case JaltaNex.GTModule.memoryType.FROM2:
                                    b = this.GT.downloadedBitImageDisplay(
                                        JaltaNex.GTModule.memory.FROM2,
                                        this.memoryAddress - size,
                                        bytesPerLine,
                                        System.Math.Min(imageWidth, this.GT.X), System.Math.Min(imageHeight, this.GT.Y),
                                        imgFormat, out l
                                        );
                                    this.Map.Append("         " + spc + "[");
                                    for (int i = 0; i < l; i++) {
                                        this.Map.Append(b[i].ToString("X2") + "h ");
                                    }
                                    this.Map.Append("]\r\n");
                                    break;
                            }
                        }
                        sum += size;
                        break;
                    case (int)JaltaNex.FolderImage.Document:
                        // The pushed pair is the document's inclusive range. A 0-byte document
                        // pushes the start and start - 1 and leaves the cursor where it is.
                        size = this.getSizeOfDocument(thisNode.Name, imgFormat);
                        this.Map.Append(
                            memoryAddress.ToString("X8") + "h" + spc + "Document: " + thisNode.Text + " size =" + size.ToString("X8") + "h"
                            + "\r\n"
                            );
                        sum = sum + size;
                        this.usedMemList.Add(this.memoryAddress);
                        this.usedMemList.Add(this.memoryAddress + size - 1);
                        this.memoryAddress = this.memoryAddress + size;
                        if (this.memoryAddress - 1 > endAddress) {
                            endAddress = this.memoryAddress - 1;
                        }
                        break;
                    case (int)JaltaNex.FolderImage.Font:
                        if (this.rootNode == JaltaNex.GTModule.memoryType.FROM2) {
                            // The start is pushed before reading; the end comes from the returned
                            // length, so an unreadable font pushes the start and start - 1.
                            this.usedMemList.Add(this.memoryAddress);
                            size = this.getSizeOfFont(thisNode.Name, imgFormat);
                            this.usedMemList.Add(this.memoryAddress + size - 1);
                            this.Map.Append(
                                this.memoryAddress.ToString("X8") + "h" + spc + "Font:     " + thisNode.Text + " size =" + size.ToString("X8") + "h"
                                + "\r\n"
                                );
                            b = this.GT.characterTableType(JaltaNex.GTModule.characterTable.UTF8, out l);
                            this.Map.Append("//      Character table type\r\n        " + spc + "{");
                            for (int i = 0; i < l; i++) {
                                this.Map.Append(b[i].ToString("X2") + "h ");
                            }
                            this.Map.Append("}\r\n");
                            // The cursor has not moved yet here, so memoryAddress is still the
                            // font's start when the address-and-size command is built.
                            b = this.GT.UserFontAddAndSize(memoryAddress, size, out l);
                            this.Map.Append("//      User Font Address and Size Set\r\n        " + spc + "{");
                            for (int i = 0; i < l; i++) {
                                this.Map.Append(b[i].ToString("X2") + "h ");
                            }
                            this.Map.Append("}\r\n");
                            b = this.GT.outlineFontTypeSelect(JaltaNex.GTModule.outlineFontType.UserSuppliedFont, out l);
                            this.Map.Append("//      Outline Font Type Select\r\n        " + spc + "{");
                            for (int i = 0; i < l; i++) {
                                this.Map.Append(b[i].ToString("X2") + "h ");
                            }
                            this.Map.Append("}\r\n");
                            b = this.GT.fontSizeSelect(JaltaNex.GTModule.fontSize.OutlineFont, out l);
                            this.Map.Append("//      Font Size Selction\r\n        " + spc + "{");
                            for (int i = 0; i < l; i++) {
                                this.Map.Append(b[i].ToString("X2") + "h ");
                            }
                            this.Map.Append("}\r\n");
                            b = this.GT.outlineFontSize(0, 0, 0, 0, out l);
                            this.Map.Append("//      Outline Font Size\r\n        " + spc + "{");
                            for (int i = 0; i < l; i++) {
                                this.Map.Append(b[i].ToString("X2") + "h ");
                            }
                            this.Map.Append("}\r\n\r\n");
                            sum = sum + size;
                            this.memoryAddress = this.memoryAddress + size;
                            endAddress = System.Math.Max(endAddress, this.memoryAddress - 1);
                        } else {
                            this.Map.Append("        " + thisNode.Text + ": Outline font can be stored in FROM2 only\r\n");
                        }
                        break;
                }
                // Applied after every child kind; after an out-of-line folder the cursor is
                // already back in line, so that folder's reach comes from folderEnd.
                endAddress = System.Math.Max(endAddress, this.memoryAddress - 1);
            }
            return endAddress;
        }

        /// <summary>
        /// Formats i with the given format string, blanks leading zeros while keeping at least the
        /// last digit, and puts a space before each group of three counted from the right. For
        /// example, 1234 with D8 gives 00001234, then four spaces and 1234, then five spaces and 1
        /// 234. With D6, 123456 gets a leading space, as in " 123 456", because the length is a
        /// multiple of three.
        /// </summary>
        private string toGroupedDigits(int i, string digits) {
            string s = i.ToString(digits);
            char[] chars = s.ToCharArray();
            int j;
            // The loop stops one character short of the end, so a value of 0 still prints a single
            // 0.
            for (j = 0; j < s.Length - 1; j++) {
                if (chars[j] != '0') {
                    break;
                }
                chars[j] = ' ';
            }
            string w = "";
            for (int k = 0; k < s.Length; k++) {
                // (Length - k) % 3 == 0 marks the first character of a three-character group
                // counted from the right.
                if ((s.Length - k) % 3 == 0) {
                    w = w + " ";
                }
                w = w + new string(chars[k], 1);
            }
            return w;
        }

        /// <summary>
        /// Disables the file buttons while compile runs and enables them again afterwards. Before
        /// compiling, this form's treeChanged is copied to the static Form1.treeChanged.
        /// </summary>
        private void buttonMap_Click(System.Object sender, System.EventArgs e) {
            this.enableFileButtons(false);
            Form1.treeChanged = this.treeChanged;
            this.compile(false, true, false);
            this.enableFileButtons(true);
        }

        /// <summary>
        /// Splits st on any of the given separator strings and on any ';' already in st, after
        /// trimming and squeezing runs of spaces to one. For example, "  a,  b;c " with separator
        /// "," becomes "a, b;c", then "a; b;c", giving a, " b" and c; the space after a separator
        /// stays on the word. Empty pieces between adjacent separators are kept, but a trailing
        /// separator adds no empty word.
        /// </summary>
        private System.Collections.Generic.List<string> getWords(
            string st,
            System.Collections.Generic.List<string> sepalaters
            ) {
            System.Collections.Generic.List<string> words = new System.Collections.Generic.List<string>();
            st = st.Trim();
            // The loop repeats until no double space remains, because one Replace pass turns four
            // spaces into two.
            while (st.IndexOf("  ") >= 0) {
                st = st.Replace("  ", " ");
            }
            // Separators are replaced in list order, on text whose spaces are already squeezed.
            foreach (string ch in sepalaters) {
                st = st.Replace(ch, ";");
            }
            while (st.Length > 0) {
                if (st.IndexOf(";") == -1) {
                    words.Add(st);
                    st = "";
                } else {
                    words.Add(st.Substring(0, st.IndexOf(";")));
                    try {
                        st = st.Substring(st.IndexOf(";") + 1);
                    } catch {
                        st = "";
                    }
                }
            }
            return words;
        }

        /// <summary>
        /// Treats usedMemL as inclusive start/end pairs. It joins pairs where one ends just before
        /// another starts, drops pairs whose start equals their end, and returns false if any two
        /// remaining ranges overlap or share a start. Because the parameter is ref, the caller's
        /// variable is left pointing at the merged list whatever the result. An empty list returns
        /// true.
        /// </summary>
        private bool checkUsedMemList(
            ref System.Collections.ArrayList usedMemL
            ) {
            System.Collections.ArrayList newUsedMemL = new System.Collections.ArrayList();
            int p1, p2, np1;
            bool blnLoop = true;
            while (blnLoop) {
                blnLoop = false;
                // For example, with pairs 0x100-0x10F and 0x110-0x11F, the first's end plus one is
                // 0x110, so it becomes 0x100-0x11F and the second becomes 0x110-0x110. The next
                // pass finds no match and the loop stops.
                for (p1 = 0; p1 < usedMemL.Count; p1 = p1 + 2) {
                    np1 = (int)usedMemL[p1];
                    int endAdd = (int)usedMemL[p1 + 1] + 1;
                    // find the tail
                    for (p2 = 0; p2 < usedMemL.Count; p2 = p2 + 2) {
                        // if new start address equal the end address
                        if ((int)usedMemL[p2] == endAdd) {
                            // change
                            usedMemL[p1 + 1] = (int)usedMemL[p2 + 1];
                            // must be jumped
                            usedMemL[p2 + 1] = usedMemL[p2];
                            // Any join forces another full pass, so a chain of three or more
                            // touching ranges merges into one.
                            blnLoop = true;
                        }
                    }
                }
            }
            // This drops the pairs emptied by joining, and also any one-byte range whose start and
            // end are equal.
            for (p1 = 0; p1 < usedMemL.Count; p1 = p1 + 2) {
                if ((int)usedMemL[p1] != (int)usedMemL[p1 + 1]) {
                    newUsedMemL.Add((int)usedMemL[p1]);
                    newUsedMemL.Add((int)usedMemL[p1 + 1]);
                }
            }
            usedMemL = newUsedMemL;
            // check overlap
            for (p1 = 0; p1 < usedMemL.Count - 2; p1 = p1 + 2) {
                for (p2 = p1 + 2; p2 < usedMemL.Count; p2 = p2 + 2) {
                    if ((int)usedMemL[p1] < (int)usedMemL[p2]) {
                        if ((int)usedMemL[p1 + 1] >= (int)usedMemL[p2]) {
                            return false; // overlaps!
                        }
                    } else if ((int)usedMemL[p1] == (int)usedMemL[p2]) {
                        return false; // same address!
                    } else {// overlap
                        if (((int)usedMemL[p1] > (int)usedMemL[p2])
                            && ((int)usedMemL[p2 + 1] >= (int)usedMemL[p1])) {
                            return false; // overlap!
                        }
                    }
                }
            }
            // Reached only when no two merged ranges overlap or share a start address.
            return true;
        }
    }
}
