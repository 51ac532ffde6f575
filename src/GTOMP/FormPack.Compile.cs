/*
 * Builds an export file from the packing tree. It first checks the pitch settings and picks an
 * output name. It then packs each checked memory area (Image RAM, FROM2, GPRAM, GP FROM) into a
 * byte image and appends its used ranges, each with a header, to a working file. Macro, binary,
 * hex and C files read from disk follow. All output goes first to temp.bin in the current
 * directory, and each section reopens that file in append mode, so sections land in this fixed
 * order. A text map is collected in Map and a summary in openInfo; the map is saved as temp.txt,
 * and both files are copied to the chosen name when it differs.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using JaltaNex;

namespace GTOMP
{
    /// <summary>
    /// GT Pack Functions
    /// </summary>
    public partial class FormPack : Form
    {
        /// <summary>
        /// Compile and export image data.
        /// </summary>
        /// <param name="save2tempFile">Save to temporal file. False to save to the file selected on saveFileDialog.</param>
        /// <param name="showSummary">True to display summary.</param>
        private bool compile(bool save2tempFile, bool showSummary, bool forceFROM2)
        {
            // n is reused as the root tree node of each memory area in turn; startAddress first
            // holds the folder's start and is later reused as each range's start while writing.
            TreeNode n;
            int startAddress;
            // openInfo collects the text of the summary box shown at the end when showSummary is
            // true, while Map collects the map that is saved to a file and shown in textBoxDebug.
            string openInfo = "";
            // overRange receives the end address returned by packAndGetEndAddress for each area
            // and is compared with that area's capacity before anything is written for it.
            long overRange;
            float fVal;

            //Check configurations.            
            if (!float.TryParse(textBoxPitchX.Text, out fVal))
            {
                MessageBox.Show("Display setting, X pitch ERROR!", "GTPacker",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (!float.TryParse(textBoxPitchY.Text, out fVal))
            {
                MessageBox.Show("Display setting, Y pitch ERROR!", "GTPacker",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // The working output is always temp.bin in the current directory, whatever name is
            // chosen below; TempSaveFileName is where the finished files end up.
            string saveFileName = System.IO.Directory.GetCurrentDirectory() + @"\temp.bin";
            SaveFileDialog sf;
            string ext;
            if (save2tempFile == true)
            {
                // With save2tempFile the target equals the working file, so the copy step near the
                // end is skipped.
                TempSaveFileName = System.IO.Directory.GetCurrentDirectory() + @"\temp.bin";
            }
            else
            {
                sf = new SaveFileDialog();
                // ext follows the Bin/Hex radio button and is forced onto the chosen name both
                // before and after the dialog.
                if (radioButtonBin.Checked == true)
                {
                    ext = "bin";
                }
                else
                {
                    ext = "hex";
                }

                // A freshly created dialog has an empty FileName, so the dialog opens with "*.bin"
                // or "*.hex" as its suggested name.
                TempSaveFileName = sf.FileName;
                if (TempSaveFileName.LastIndexOf(".") >= 0) //Change file extention for selected type
                {
                    TempSaveFileName = TempSaveFileName.Substring(0, saveFileName.LastIndexOf(".") + 1) + ext;
                }
                else if (TempSaveFileName.Length == 0)
                {
                    TempSaveFileName = "*." + ext;
                }
                else
                {
                    TempSaveFileName = TempSaveFileName + "." + ext;
                }
                sf.FileName = TempSaveFileName;
                sf.RestoreDirectory = false;
                sf.OverwritePrompt = true;

                // Cancelling re-enables buttonMap and returns false before the working file is
                // deleted or Map is cleared.
                if (sf.ShowDialog() != DialogResult.OK)
                {
                    buttonMap.Enabled = true;
                    return false;
                }

                // Whatever extension the user typed is replaced: "pack.dat" with Hex selected
                // becomes "pack.hex", and "pack" becomes "pack.hex".
                TempSaveFileName = sf.FileName;
                if (TempSaveFileName.LastIndexOf(".") >= 0) //Change file extention for selected type
                {
                    TempSaveFileName = TempSaveFileName.Substring(0, TempSaveFileName.LastIndexOf(".") + 1) + ext;
                }
                else
                {
                    TempSaveFileName = TempSaveFileName + "." + ext;
                }


            }

            // The working file is deleted and recreated empty, so that every section below can
            // open it in Append mode and the output holds only this run's data; if the delete
            // fails, the export stops with ERR1443.
            if (System.IO.File.Exists(saveFileName))
            {
                try
                {
                    System.IO.File.Delete(saveFileName);
                }
                catch
                {
                    MessageBox.Show(@"Fail to access file(ERR1443):" + saveFileName, "GT Packer",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            // The created stream is closed at once; all that is needed is the empty file it leaves
            // behind.
            FileStream fileStream = System.IO.File.Create(saveFileName);
            if (fileStream != null)
            {
                fileStream.Dispose();
            }
            // Map is emptied here, so the map describes only this compile.
            Map.Clear();            

            Cursor.Current = Cursors.WaitCursor;

            //Progress bar
            numberOfNodes = 1;
            // numberOfNodes counts every node in the tree plus one, and countNode and the progress
            // bar restart from zero before any packing begins.
            foreach (TreeNode t in treeView1.Nodes)
            {
                numberOfNodes += t.GetNodeCount(true);
            }
            countNode = 0;
            toolStripProgressBar1.Value = 0;
            this.Refresh();

            // The non-short-circuit | evaluates all five boxes, and at least one must be checked.
            // forceFROM2 is not part of this test, so a forced FROM2 run with no box checked still
            // ends with the "Please check memory" error.
            if (checkBoxImageRam.Checked | checkBoxFROM2.Checked | checkBoxGPRAM.Checked | checkBoxGPROM.Checked |
                checkBoxMacroMem.Checked)
            {
                //Address check.
                if (AddressesValid() == true)
                {
                    //ImageRAM
                    if (checkBoxImageRam.Checked == true)
                    {
                        // Each memory section follows the same order: set rootNode, clear
                        // usedMemList, allocate a zeroed memoryImage of the area's capacity, take
                        // the folder's start address, set memoryAddress, and only then call
                        // packAndGetEndAddress.
                        rootNode = GTModule.memoryType.ImageRam;
                        usedMemList.Clear();
                        memoryImage = new byte[GT.Capacity_ImageRam];
                        // Find searches only the top level, so a root node named "tnImageRAM" must
                        // exist there; an empty result would make [0] throw.
                        n = (treeView1.Nodes.Find("tnImageRAM", false))[0];
                        // A negative start address in the folder's Tag is treated as zero.
                        if (((Folder)n.Tag).startAddress >= 0)
                        {
                            startAddress = ((Folder)n.Tag).startAddress;
                        }
                        else
                        {
                            startAddress = 0;
                        }
                        memoryAddress = startAddress;
                        Map.Append("//ImageRAM\r\n");
                        // After this call, memoryImage is read as the packed bytes and usedMemList
                        // as the used address ranges, and the returned end address is checked
                        // against the capacity.
                        overRange = packAndGetEndAddress(n, 0, startAddress);
                        openInfo += "Data Area (Image RAM) : \r\n";
                        // checkUsedMemList takes the list by ref, and a false result is reported
                        // as data overlap. The warning goes to both the summary and the map, in
                        // the language chosen by the Japanese menu item, and the export carries on
                        // regardless.
                        if (checkUsedMemList(ref usedMemList) == false)
                        {
                            if (japaneseToolStripMenuItem.Checked == true)
                            {
                                openInfo += "** WARNING!!**  データの重複が検出されました。 画像サイズ、解像度、メモリアドレスを確認してください。\r\n";
                                Map.Append("** WARNING!!**  データの重複が検出されました。 画像サイズ、解像度、メモリアドレスを確認してください。\r\n");
                            }
                            else
                            {
                                openInfo +=
                                    "** WARNING!!**  Data overlap is detected. Please check image sizes, resolutions, and memory addresses.\r\n";
                                Map.Append(
                                    "** WARNING!!**  Data overlap is detected. Please check image sizes, resolutions, and memory addresses.\r\n");
                            }
                        }

                        // Ranges are listed and written only when the end address is below the
                        // capacity. Otherwise the map gets an out-of-range line, and the summary
                        // gets only this area's heading.
                        if (overRange < GT.Capacity_ImageRam)
                        {
                            if (usedMemList.Count > 0)
                            {
                                // usedMemList holds pairs: entry i is a range's first address and
                                // entry i+1 its last, both inclusive, so 100h to 1FFh reports 256
                                // bytes. The map uses grouped digits, while the summary shows a
                                // plain number.
                                for (int i = 0; i < usedMemList.Count; i += 2)
                                {
                                    Map.Append("//  from " + ((int) usedMemList[i]).ToString("X") + "h to " +
                                               ((int) usedMemList[i + 1]).ToString("X") +
                                               "h    " + toGroupedDigits((int) usedMemList[i + 1] - (int) usedMemList[i] + 1, "D10") + "bytes\r\n");
                                    openInfo += "  from " + ((int)usedMemList[i]).ToString("X") + "h to " +
                                                ((int)usedMemList[i + 1]).ToString("X") +
                                                "h    " + (((int)usedMemList[i + 1]) - ((int)usedMemList[i]) + 1).ToString() +
                                                "bytes\r\n";
                                }
                            }

                            if (usedMemList.Count > 0)
                            {
                                // Each range is written as a header from
                                // RAMBitImageDefinitionHeader, followed by exactly memorySize
                                // bytes copied from memoryImage at the same offset as the address.
                                fileStream = System.IO.File.Open(saveFileName, FileMode.Append);

                                for (int i = 0; i < usedMemList.Count; i += 2)
                                {
                                    startAddress = ((int) usedMemList[i]);
                                    int memorySize = ((int) usedMemList[i + 1] - startAddress + 1);
                                    int headerLength;

                                    fileStream.Write(
                                        GT.RAMBitImageDefinitionHeader(startAddress, memorySize, out headerLength), 0,
                                        headerLength);

                                    fileStream.Write(memoryImage, startAddress, memorySize);
                                }
                                fileStream.Close();
                                fileStream.Dispose();
                            }
                        }
                        else
                        {
                            Map.Append("--------    Memory out of range    --------\r\n");
                        }
                    }

                    // FROM2 is also packed when forceFROM2 is set, even when its box is unchecked.
                    if ((checkBoxFROM2.Checked == true) || (forceFROM2 == true))
                    {
                        usedMemList.Clear();
                        rootNode = GTModule.memoryType.FROM2;
                        memoryImage = new byte[GT.Capacity_FROM2];
                        n = (treeView1.Nodes.Find("tnFROM2", false))[0];
                        if (((Folder)n.Tag).startAddress >= 0)
                        {
                            startAddress = ((Folder)n.Tag).startAddress;
                        }
                        else
                        {
                            startAddress = 0;
                        }
                        memoryAddress = startAddress;
                        Map.Append("// FROM2\r\n");
                        openInfo += "Data Area (FROM2) : \r\n";
                        overRange = packAndGetEndAddress(n, 0, startAddress);
                        if (checkUsedMemList(ref usedMemList) == false)
                        {
                            if (japaneseToolStripMenuItem.Checked == true)
                            {
                                openInfo += "** WARNING!!**  データの重複が検出されました。 画像サイズ、解像度、メモリアドレスを確認してください。\r\n";
                                Map.Append("** WARNING!!**  データの重複が検出されました。 画像サイズ、解像度、メモリアドレスを確認してください。\r\n");
                            }
                            else
                            {
                                openInfo +=
                                    "** WARNING!!**  Data overlap is detected. Please check image sizes, resolutions, and memory addresses.\r\n";
                                Map.Append(
                                    "** WARNING!!**  Data overlap is detected. Please check image sizes, resolutions, and memory addresses.\r\n");
                            }
                        }

                        // Unlike Image RAM, the ranges are added to the summary before the range
                        // test, so they appear even when the area is out of range.
                        if (usedMemList.Count > 0)
                        {
                            for (int i = 0; i < usedMemList.Count; i += 2)
                            {
                                openInfo += "  from " + ((int)usedMemList[i]).ToString("X") + "h to " +
                                            ((int)usedMemList[i + 1]).ToString("X") +
                                            "h    " + toGroupedDigits((((int)usedMemList[i + 1]) - ((int)usedMemList[i]) + 1), "D10") +
                                            "bytes\r\n";
                            }
                        }

                        // An end address at or above the capacity means the data does not fit. The
                        // summary shows in hex how far it reached, and nothing is written for this
                        // area.
                        if (overRange >= GT.Capacity_FROM2)
                        {
                            openInfo += "Memory out of range. \r\n upto " + overRange.ToString("X") + "h is used.\r\n";
                            Map.Append("--------    Memory out of range    --------\r\n");
                        }
                        else
                        {
                            if (usedMemList.Count > 0)
                            {
                                // subtotal adds the inclusive length of every range; the
                                // percentage uses integer division, so 3 bytes out of 200 shows as
                                // 1%.
                                int subtotal = 0;
                                for (int i = 0; i < usedMemList.Count; i += 2)
                                {
                                    subtotal += (((int) usedMemList[i + 1]) - ((int) usedMemList[i]) + 1);
                                    Map.Append("//  from " + ((int) usedMemList[i]).ToString("X") + "h to " +
                                               ((int) usedMemList[i + 1]).ToString("X") +
                                               "h " + toGroupedDigits((((int)usedMemList[i + 1]) - ((int)usedMemList[i]) + 1), "D10") + "bytes\r\n");
                                }
                                Map.Append("//  subtotal                  " + (toGroupedDigits(subtotal, "D10")) + "bytes  ( " + (100 * subtotal / GT.FROM2Capacity).ToString() +
                                           "% used)\r\n");
                            }

                            if (usedMemList.Count > 0)
                            {
                                fileStream = System.IO.File.Open(saveFileName, FileMode.Append);

                                // Each range is cut at FROM2 page boundaries so that no written
                                // block crosses a page, and each block gets its own
                                // GPMemStoreHeader carrying that block's address.
                                for (int i = 0; i < usedMemList.Count; i += 2)
                                {
                                    startAddress = (int) usedMemList[i];
                                    int length = (int) usedMemList[i + 1] - startAddress + 1;

                                    // pageStart and pageEnd are the pages holding the range's
                                    // first and last byte; taking a page size of 100h as an
                                    // example, a range at F0h with length 20h spans pages 0 and 1.
                                    int pageStart = startAddress/GT.FROM2_PageSize;
                                    int pageEnd = (startAddress + length - 1)/GT.FROM2_PageSize;

                                    int subLength;
                                    int address = startAddress;
                                    int headerLength;

                                    for (int j = pageStart; j <= pageEnd; j++)
                                    {
                                        // Each block runs from address to the end of page j or to
                                        // the end of the range, whichever comes first; in the
                                        // example above, the loop writes F0h to FFh (10h bytes)
                                        // and then 100h to 10Fh (10h bytes).
                                        subLength = (Math.Min((j + 1)*GT.FROM2_PageSize, startAddress + length) - address);
                                        fileStream.Write(
                                            GT.GPMemStoreHeader(subLength, GTModule.GPMemType.GPFrom2, address,
                                                out headerLength), 0, headerLength);
                                        fileStream.Write(memoryImage, address, subLength);
                                        // After each block, address moves to the first byte of the
                                        // next page, which is where the next block starts.
                                        address = (j + 1)*GT.FROM2_PageSize;
                                    }
                                }
                                fileStream.Close();
                                fileStream.Dispose();
                            }
                        }
                    }

                    // GPRAM ranges are written whole, with one GPMemStoreHeader per range and no
                    // page split.
                    if (checkBoxGPRAM.Checked == true)
                    {
                        usedMemList.Clear();
                        memoryImage = new byte[GT.Capacity_GPRAM];
                        rootNode = GTModule.memoryType.GPRAM;
                        n = (treeView1.Nodes.Find("tnGPRAM", false))[0];
                        if (((Folder)n.Tag).startAddress >= 0)
                        {
                            startAddress = ((Folder)n.Tag).startAddress;
                        }
                        else
                        {
                            startAddress = 0;
                        }
                        memoryAddress = startAddress;
                        Map.Append("// GPRAM\r\n");
                        openInfo += "Data Area (GPRAM) : \r\n";
                        // The same packing call is used for every area; rootNode, set just above,
                        // is the only thing that differs going into it besides the buffer and
                        // start address.
                        overRange = packAndGetEndAddress(n, 0, startAddress);
                        if (checkUsedMemList(ref usedMemList) == false)
                        {
                            if (japaneseToolStripMenuItem.Checked == true)
                            {
                                openInfo += "** WARNING!!**  データの重複が検出されました。 画像サイズ、解像度、メモリアドレスを確認してください。\r\n";
                                Map.Append("** WARNING!!**  データの重複が検出されました。 画像サイズ、解像度、メモリアドレスを確認してください。\r\n");
                            }
                            else
                            {
                                openInfo +=
                                    "** WARNING!!**  Data overlap is detected. Please check image sizes, resolutions, and memory addresses.\r\n";
                                Map.Append(
                                    "** WARNING!!**  Data overlap is detected. Please check image sizes, resolutions, and memory addresses.\r\n");
                            }
                        }
                        if (usedMemList.Count > 0)
                        {
                            for (int i = 0; i < usedMemList.Count; i += 2)
                            {
                                Map.Append("//  from " + ((int) usedMemList[i]).ToString("X") + "h to " +
                                           ((int) usedMemList[i + 1]).ToString("X") +
                                           "h " + toGroupedDigits((int) usedMemList[i + 1] - (int) usedMemList[i] + 1, "D10") + "bytes\r\n");

                                openInfo += "  from " + ((int)usedMemList[i]).ToString("X") + "h to " +
                                            ((int)usedMemList[i + 1]).ToString("X") +
                                            "h    " + (((int)usedMemList[i + 1]) - ((int)usedMemList[i]) + 1).ToString() +
                                            "bytes\r\n";
                            }
                        }

                        // As with FROM2, an end address at or above the capacity writes nothing
                        // for GPRAM and reports the reached address in the summary.
                        if (overRange >= GT.Capacity_GPRAM)
                        {
                            openInfo += "GP RAM out of range. \r\n upto " + overRange.ToString("X") +
                                        " is used.\r\n";
                            Map.Append("--------    Memory out of range    --------\r\n");
                        }
                        else
                        {
                            if (usedMemList.Count > 0)
                            {
                                fileStream = System.IO.File.Open(saveFileName, System.IO.FileMode.Append);

                                for (int i = 0; i < usedMemList.Count; i += 2)
                                {
                                    startAddress = ((int) usedMemList[i]);
                                    int length = ((int) usedMemList[i + 1] - startAddress + 1);
                                    int headerLength;

                                    // The header tells the GPRam memory type, the range length and
                                    // its start address, and the same number of bytes follows.
                                    fileStream.Write(
                                        GT.GPMemStoreHeader(length, GTModule.GPMemType.GPRam, startAddress, out headerLength)
                                        , 0, headerLength);
                                    fileStream.Write(memoryImage, startAddress, length);
                                }
                                fileStream.Close();
                                fileStream.Dispose();
                            }
                        }
                    }

                    //GPFROM
                    if (checkBoxGPROM.Checked == true)
                    {
                        // GP FROM uses the same page splitting as FROM2, with GPFROM_PageSize and
                        // the GPFrom memory type.
                        usedMemList.Clear();
                        memoryImage = new byte[GT.Capacity_GPROM];
                        rootNode = GTModule.memoryType.GPROM;
                        n = (treeView1.Nodes.Find("tnGPFROM", false))[0];
                        if (((Folder)n.Tag).startAddress >= 0)
                        {
                            startAddress = ((Folder)n.Tag).startAddress;
                        }
                        else
                        {
                            startAddress = 0;
                        }
                        memoryAddress = startAddress;
                        Map.Append("// GP FROM\r\n");
                        openInfo += "Data Area (GPROM) : \r\n";
                        overRange = packAndGetEndAddress(n, 0, startAddress);
                        if (checkUsedMemList(ref usedMemList) == false)
                        {
                            if (japaneseToolStripMenuItem.Checked == true)
                            {
                                openInfo += "** WARNING!!**  データの重複が検出されました。 画像サイズ、解像度、メモリアドレスを確認してください。\r\n";
                                Map.Append("** WARNING!!**  データの重複が検出されました。 画像サイズ、解像度、メモリアドレスを確認してください。\r\n");
                            }
                            else
                            {
                                openInfo +=
                                    "** WARNING!!**  Data overlap is detected. Please check image sizes, resolutions, and memory addresses.\r\n";
                                Map.Append(
                                    "** WARNING!!**  Data overlap is detected. Please check image sizes, resolutions, and memory addresses.\r\n");
                            }
                        }
                        if (usedMemList.Count > 0)
                        {
                            for (int i = 0; i < usedMemList.Count; i += 2)
                            {
                                Map.Append("//  from " + ((int)usedMemList[i]).ToString("X") + "h to " +
                                           ((int)usedMemList[i + 1]).ToString("X") +
                                           "h " + toGroupedDigits((int) usedMemList[i + 1] - (int) usedMemList[i] + 1, "D10") + "bytes\r\n");
                                openInfo += "  from " + ((int)usedMemList[i]).ToString("X") + "h to " +
                                            ((int)usedMemList[i + 1]).ToString("X") +
                                            "h    " + (((int)usedMemList[i + 1]) - ((int)usedMemList[i]) + 1).ToString() +
                                            "bytes\r\n";
                            }
                        }

                        if (overRange >= GT.Capacity_GPROM)
                        {
                            openInfo += "Memory out of range. \r\n upto " + overRange.ToString("X") + "h is used.";
                            Map.Append("--------    Memory out of range    --------\r\n");
                        }
                        else
                        {
                            // startAddress still holds the folder's start here, because it is only
                            // reassigned inside the write loop below, so this map line spans from
                            // the folder start to the returned end address.
                            Map.Append("//  from " + startAddress.ToString("X") + "h to " + overRange.ToString("X") +
                                       "h\r\n");
                            if (usedMemList.Count > 0)
                            {
                                fileStream = System.IO.File.Open(saveFileName, System.IO.FileMode.Append);
                                for (var i = 0; i < usedMemList.Count; i += 2)
                                {
                                    startAddress = ((int) usedMemList[i]);
                                    int length = (int) usedMemList[i + 1] - startAddress + 1;

                                    int pageStart = startAddress/GT.GPFROM_PageSize;
                                    int pageEnd = (startAddress + length - 1)/GT.GPFROM_PageSize;

                                    int subLength;
                                    int address = startAddress;
                                    int headerLength;

                                    for (int j = pageStart; j <= pageEnd; j++)
                                    {
                                        subLength = (Math.Min((j + 1)*GT.GPFROM_PageSize, startAddress + length) - address);
                                        fileStream.Write(
                                            GT.GPMemStoreHeader(subLength, GTModule.GPMemType.GPFrom, address,
                                                out headerLength), 0, headerLength);
                                        fileStream.Write(memoryImage, address, subLength);
                                        address = (j + 1)*GT.GPFROM_PageSize;
                                    }
                                }
                                fileStream.Close();
                                fileStream.Dispose();
                            }
                        }
                    }

                    //Macro
                    if (checkBoxMacroMem.Checked == true)
                    {
                        // totalSize counts every byte appended for the macro area, including touch
                        // headers and zero padding, and is used only in the summary.
                        int totalSize = 0;
                        Map.Append("// Macro & Binary code\r\n");
                        openInfo += "Data Area (MACRO) : \r\n";
                        n = (treeView1.Nodes.Find("tnMACRO", false))[0];
                        List<byte> data;
                        // Each child of tnMACRO names a file in its Name, and the lowercased
                        // extension decides how the file is read. Bytes parsed from text formats
                        // go into data, which is a fresh list for each file.
                        foreach (TreeNode t in n.Nodes)
                        {
                            data = new List<byte>();
                            string fileName = t.Name;
                            // A name that starts with a single backslash is relative and is
                            // resolved against the tree file's folder. A name that starts with a double
                            // backslash is a network path and is used as it stands.
                            if ((fileName.StartsWith("\\\\") == false) && (fileName.StartsWith(@"\")))
                            {
                                // this.saveFileName is the form field, not the local working file
                                // name declared above.
                                fileName = Path.GetDirectoryName(this.saveFileName) + fileName;
                            }
                            // A missing file is skipped; it is reported only when the summary is
                            // shown.
                            if (File.Exists(fileName) == false)
                            {
                                if (showSummary == true)
                                {
                                    MessageBox.Show(macroDataFileNotFound);
                                }
                                fileStream.Close();
                                fileStream.Dispose();
                                continue;
                            }

                            // These separators split the "prt" lines of .dat files into words.
                            List<String> sep = new List<string>();
                            sep.Add(" ");
                            sep.Add(",");
                            sep.Add("\x09");
                            sep.Add(":");
                            // The extension is everything after the last dot, so "macro.DAT" also
                            // matches "dat".
                            if (fileName.Substring(fileName.LastIndexOf(".") + 1).ToLower() == "dat")
                            {
                                Map.Append("// MACRO Data    ").Append(Path.GetFileName(fileName));
                                if (File.Exists(fileName) == false)
                                {
                                    Map.Append("\r\n** File not found. **\r\n");
                                }
                                else
                                {
                                    // The text formats are read as ASCII, one line at a time, and
                                    // each line is trimmed and lowercased, so "PRT" and "0X" also
                                    // match.
                                    var sr = new StreamReader(fileName, Encoding.ASCII);
                                    int v;
                                    while (sr.EndOfStream == false)
                                    {
                                        string line = sr.ReadLine().Trim().ToLower();
                                        // Only lines that start with "prt" and have something
                                        // after it carry data. The rest of the line is split on
                                        // space, comma, tab and colon; the empty words that two
                                        // separators in a row leave (as in "1fh, 28h") are dropped.
                                        if ((line.Length > 3) && (line.Substring(0, 3) == "prt"))
                                        {
                                            line = line.Substring(3);

                                            foreach (string w in getWords(line, sep).Where(word => word.Length > 0).ToArray())
                                            {
                                                // Each word becomes one byte: a trailing "h", or a
                                                // leading "0x" or "&h", marks hex, anything else is
                                                // read as decimal, and a word that fails to parse
                                                // adds 0. "prt 10h, 0x20 &h3 7" yields 10h, 20h, 03h
                                                // and 07h.
                                                if (w.Substring(w.Length - 1) == "h")
                                                {
                                                    // Values wider than a byte keep only their low eight
                                                    // bits when cast, so "12Ch" and "300" both give 2Ch.
                                                    data.Add(int.TryParse(w.Substring(0, w.Length - 1), System.Globalization.NumberStyles.HexNumber, null, out v) ? (byte)v : (byte)0);
                                                }
                                                else if ((w.Length >= 2) && ((w.Substring(0, 2) == "0x") || (w.Substring(0, 2) == "&h")))
                                                {
                                                    data.Add(int.TryParse(w.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out v) ? (byte)v : (byte)0);
                                                }
                                                else if (int.TryParse(w, out v) == true)
                                                {
                                                    data.Add((byte)v);
                                                }
                                                else
                                                {
                                                    data.Add(0);
                                                }
                                            }
                                        }
                                    }

                                    sr.Close();
                                    sr.Dispose();
                                }
                                // The parsed bytes are appended to the working file as they stand,
                                // with no header in front.
                                Map.Append("\r\n//   " + data.Count + "bytes loaded.\r\n");

                                fileStream = System.IO.File.Open(saveFileName, System.IO.FileMode.Append);
                                fileStream.Write(data.ToArray(), 0, data.Count);
                                totalSize += data.Count;
                            }
                            else if (fileName.Substring(fileName.LastIndexOf(".") + 1).ToLower() == "bin")
                            {
                                // A 1024-byte file that isTPSetting accepts is treated as a touch
                                // setting and gets a header; any other .bin is appended raw.
                                byte[] bytearray = File.ReadAllBytes(fileName);
                                //Touch setting check
                                byte[] testBuf = File.ReadAllBytes(fileName);
                                string product;
                                if ((bytearray.Length == 1024) && (isTPSetting(testBuf, out product) == true))
                                {
                                    //Touch Setting File
                                    int index = 5;
                                    // The package number comes from the first character of the
                                    // node's Text. int.TryParse sets index to 0 when that
                                    // character is not a digit, so a non-digit takes the invalid
                                    // branch, as do 0 and 5 to 9.
                                    int.TryParse(t.Text.Substring(0, 1), out index);
                                    if ((index <= 4) && (index >= 1))
                                    {
                                        fileStream = System.IO.File.Open(saveFileName, FileMode.Append);
                                        int headerLength;
                                        // The header from TouchSettingPackageDataStoreHeader goes
                                        // before the 1024 setting bytes, and both count toward
                                        // totalSize.
                                        fileStream.Write(GT.TouchSettingPackageDataStoreHeader(index, out headerLength), 0,
                                            headerLength);
                                        totalSize += headerLength;
                                        fileStream.Write(bytearray, 0, bytearray.Length);
                                        totalSize += bytearray.Length;

                                        Map.Append("// Touch Package ").Append(index.ToString()).Append(":").Append(Path.GetFileName(fileName)).Append(
                                            "[").Append(product).Append("]");
                                    }
                                    else
                                    {
                                        // An out-of-range package number is only noted in the map;
                                        // nothing from this file is written.
                                        Map.Append("// Touch Package ").Append(" Invalid number").Append(Path.GetFileName(fileName)).Append(
                                            "[").Append(product).Append("]");
                                    }
                                }
                                else
                                {
                                    //Other Binary File
                                    fileStream = System.IO.File.Open(saveFileName, FileMode.Append);
                                    // Other binary files are appended byte for byte, with no
                                    // header.
                                    fileStream.Write(bytearray, 0, bytearray.Length);
                                    totalSize += bytearray.Length;

                                    Map.Append("// Binary Data   ").Append(Path.GetFileName(fileName));
                                }
                            }
                            else if (fileName.Substring(fileName.LastIndexOf(".") + 1).ToLower() == "hex")
                            {
                                Map.Append("// Hex Data      ").Append(Path.GetFileName(fileName));
                                bool error = false;

                                // .hex files are read as records of the form ":LLAAAATT data CC".
                                // Only type 00 (data) records add bytes, and their address field
                                // is not used, so the data is joined in file order.
                                var sr = new StreamReader(fileName, Encoding.ASCII);
                                try
                                {
                                    while (sr.EndOfStream == false)
                                    {
                                        string line = sr.ReadLine().Trim().ToLower();
                                        if ((line.Length > 3) && (line.StartsWith(":")))
                                        {
                                            byte b;
                                            int j, sum;
                                            // Characters 1 and 2 are the byte count, 3 to 6 the
                                            // address, and 7 and 8 the record type; data starts at
                                            // 9, and the checksum follows it at 9 + 2 × length.
                                            int length = int.Parse(line.Substring(1, 2),
                                                System.Globalization.NumberStyles.HexNumber);
                                            sum = length;
                                            if (int.Parse(line.Substring(7, 2), System.Globalization.NumberStyles.HexNumber) ==
                                                0)
                                            {
                                                for (j = 0; j < length; j++)
                                                {
                                                    b =
                                                        (byte) int.Parse(line.Substring(j*2 + 9, 2),
                                                            System.Globalization.NumberStyles.HexNumber);
                                                    sum = sum + b;
                                                    data.Add(b);
                                                }
                                                // The count, both address bytes, the data and the
                                                // checksum must sum to a value ending in 00h; the
                                                // type byte is zero here and adds nothing. For
                                                // ":020000000102FB" the sum is 2+1+2+FBh = 100h,
                                                // which passes.
                                                sum = sum + int.Parse(line.Substring(3, 2), System.Globalization.NumberStyles.HexNumber) +
                                                      int.Parse(line.Substring(5, 2),
                                                          System.Globalization.NumberStyles.HexNumber) +
                                                      int.Parse(line.Substring(j*2 + 9, 2),
                                                          System.Globalization.NumberStyles.HexNumber);
                                                // A bad checksum marks the file but reading goes on;
                                                // a line too short for its count, or a bad hex
                                                // digit, throws and marks it too.
                                                if ((sum & 0xff) != 0)
                                                {
                                                    error = true;
                                                }
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                    error = true;
                                }

                                sr.Close();
                                sr.Dispose();
                                // On any error, none of the parsed bytes are written and only a
                                // load-error line goes to the map.
                                if (error == true)
                                {
                                    Map.Append("//  File load error.");
                                }
                                else
                                {
                                    Map.Append("\r\n//   " + data.Count + "bytes loaded.\r\n");

                                    fileStream = System.IO.File.Open(saveFileName, System.IO.FileMode.Append);
                                    fileStream.Write(data.ToArray(), 0, data.Count);
                                    totalSize += data.Count;
                                }
                            }
                            else if ((fileName.Substring(fileName.LastIndexOf(".") + 1).ToLower() == "c") ||
                                     (fileName.Substring(fileName.LastIndexOf(".") + 1).ToLower() == "cpp"))
                            {
                                Map.Append("// 0x00 Data     ").Append(Path.GetFileName(fileName));
                                bool error = false;
                                // .c and .cpp files are scanned for every "0x" on each line, and
                                // each value runs to the next comma or to the end of the line;
                                // "0x12, 0x34," gives 12h and 34h.
                                var sr = new StreamReader(fileName, Encoding.ASCII);
                                try
                                {
                                    while (sr.EndOfStream == false)
                                    {
                                        string line = sr.ReadLine().Trim().ToLower();
                                        int startIndex;
                                        while ((startIndex = line.IndexOf("0x")) >= 0)
                                        {
                                            line = line.Substring(startIndex + 2);
                                            byte b;
                                            // When no comma follows, the rest of the line must be
                                            // only hex digits and spaces, since int.Parse throws
                                            // otherwise (as for "0x34 };") and the whole file
                                            // counts as a load error.
                                            if ((startIndex = line.IndexOf(",")) >= 0)
                                            {
                                                b =
                                                    (byte)
                                                        int.Parse(line.Substring(0, startIndex).Trim(),
                                                            System.Globalization.NumberStyles.HexNumber);
                                            }
                                            else
                                            {
                                                b =
                                                    (byte)
                                                        int.Parse(line.Trim(), System.Globalization.NumberStyles.HexNumber);
                                            }

                                            data.Add(b);
                                        }
                                    }
                                }
                                catch
                                {
                                    error = true;
                                }

                                sr.Close();
                                sr.Dispose();

                                if (error == true)
                                {
                                    Map.Append("//  File load error.");
                                }
                                else
                                {
                                    Map.Append("\r\n//   " + data.Count + "bytes loaded.\r\n");

                                    fileStream = System.IO.File.Open(saveFileName, System.IO.FileMode.Append);
                                    fileStream.Write(data.ToArray(), 0, data.Count);
                                    totalSize += data.Count;
                                }
                            }
                            else
                            {
                                // An unknown extension is reported when showSummary is set and
                                // noted in the map, and nothing is written for it.
                                if (showSummary == true)
                                {
                                    MessageBox.Show("\"" + fileName.Substring(fileName.LastIndexOf(".") + 1).ToLower() +
                                                    "\" format is not supported.");
                                }
                                Map.Append("// Data          ").Append(Path.GetFileName(fileName));
                                Map.Append("//    No support");
                            }

                            Map.Append("\r\n");

                            // When the bytes parsed for this file end with the seven-byte sequence
                            // tested below, 2048 zero bytes are appended after them and counted in
                            // totalSize.
                            if ((data.Count >= 7) && (fileStream != null))
                            {
                                //Append padding data if the bin file is user mode out.
                                byte[] dumpBuf = data.ToArray();
                                int length = data.Count;
                                if ((dumpBuf[length - 7] == 0x1f) && (dumpBuf[length - 6] == 0x28) &&
                                    (dumpBuf[length - 5] == 0x65) &&
                                    (dumpBuf[length - 4] == 0x02) && (dumpBuf[length - 3] == 0x4f) &&
                                    (dumpBuf[length - 2] == 0x55) &&
                                    (dumpBuf[length - 1] == 0x54))
                                {
                                    dumpBuf = new byte[2048];
                                    Map.Append("//   User mode out patch is added.\r\n");
                                    fileStream.Write(dumpBuf, 0, dumpBuf.Length);
                                    totalSize += dumpBuf.Length;
                                }
                            }

                            // The stream is closed after each file, so the next file reopens the
                            // working file in append mode.
                            fileStream.Close();
                            fileStream.Dispose();
                        }

                        // The summary shows one total for the whole macro area, not one per file.
                        openInfo += "  " + totalSize.ToString() + @"bytes (including control codes.)";
                    }

                    fileStream.Close();
                    fileStream.Dispose();

                    //Save map file
                    try
                    {
                        // The map takes the working file's name with .txt in place of the
                        // extension, giving temp.txt beside temp.bin, and it is rewritten in
                        // UTF-8. Any failure while saving it is swallowed, and the export carries
                        // on.
                        saveFileName = saveFileName.Substring(0, saveFileName.LastIndexOf(".") + 1) + "txt";
                        if (File.Exists(saveFileName) == true)
                        {
                            File.Delete(saveFileName);
                        }
                        fileStream = File.OpenWrite(saveFileName);
                        fileStream.Write(Encoding.UTF8.GetBytes(Map.ToString()), 0,
                            Encoding.UTF8.GetByteCount(Map.ToString()));
                        fileStream.Close();
                        fileStream.Dispose();
                    }
                    catch
                    {
                        if (fileStream.CanWrite == true)
                        {
                            fileStream.Close();
                            fileStream.Dispose();
                        }
                    }

                    // The name is turned back into temp.bin. When the target differs, the binary
                    // and its map are copied over any files already at the chosen name, with .txt
                    // replacing the chosen extension for the map.
                    saveFileName = saveFileName.Substring(0, saveFileName.LastIndexOf(".") + 1) + "bin";
                    if (saveFileName != TempSaveFileName)
                    {
                        if (File.Exists(TempSaveFileName) == true)
                        {
                            File.Delete(TempSaveFileName);
                        }

                        File.Copy(saveFileName, TempSaveFileName);

                        string sourceMapFileName = saveFileName.Substring(0, saveFileName.LastIndexOf(".") + 1) + "txt";
                        string targetMapFileName = TempSaveFileName.Substring(0, TempSaveFileName.LastIndexOf(".") + 1) + "txt";
                        if (File.Exists(targetMapFileName) == true)
                        {
                            File.Delete(targetMapFileName);
                        }
                        File.Copy(sourceMapFileName, targetMapFileName);
                    }
                }
                else
                {
                    // AddressesValid failing stops the export before any area is packed, leaving
                    // the working file empty.
                    MessageBox.Show("Invalid start address.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // The progress bar is filled before the summary box is shown, and the summary
                // appears only when showSummary is true.
                toolStripProgressBar1.Value = toolStripProgressBar1.Maximum;
                this.Refresh();

                if (showSummary == true)
                {
                    MessageBox.Show(openInfo, "GT Packer", MessageBoxButtons.OK);
                }
            }
            else
            {
                // With no memory box checked, nothing is packed, and the working file stays as the
                // empty file created above.
                MessageBox.Show(@"Please check memory to export.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Show map
            Map.Append("// END\r\n");
            textBoxDebug.Text = Map.ToString();

            Cursor.Current = Cursors.Default;
            toolStripProgressBar1.Value = 0;
            this.Refresh();

            //Set treeChanged to avoid re-compile if the tree is not changed.
            if (checkBoxFROM2.Checked == true)
            {
                treeChanged = false;
            }
            else
            {
                treeChanged = true;
            }
            return true;
        }
    }
}
