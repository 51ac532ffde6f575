/*
 * Handles the form's menus and several control events. On close it writes the model, port,
 * language flag, work path and command lines to config.txt, and the whole tree to tree.bin, both
 * beside the executable, then recompiles if treeChanged is set. The two language methods relabel
 * menus and controls; each language menu item unchecks the other and records StartLanguage. The
 * address text boxes and checkStartAddress keep the root folders' Folder.startAddress and
 * textBoxFolderStartAdd in step. Collect Files copies each file node into a chosen folder,
 * rewrites node names as paths relative to that folder and saves the tree there through
 * saveTree2File.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.IO;
using System.Windows.Forms;
using JaltaNex;

namespace GTOMP
{
    public partial class FormPack : Form
    {
        /// <summary>
        /// Runs on every close, including Exit, which calls Close. Settings and tree are each
        /// written to a temp file and then moved over config.txt or tree.bin, so an exception while
        /// writing leaves the previous file in place. The compile step at the end runs only when
        /// treeChanged is set.
        /// </summary>
        private void FormPack_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The substring below keeps the folder of the running assembly with its trailing
            // separator. For example, "C:\App\GTOMP.exe" gives "C:\App\", so config.txt and
            // tree.bin land beside the executable.
            string filepath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            ignoreMissingFile = false;

            //save current setting
            filepath = filepath.Substring(0, filepath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
            // Each key line pads its value after "key=". Then one "command=" line is written per
            // line of txtCmd, so an empty box writes no command lines. Encoding.UTF8 writes a byte
            // order mark, unlike the tree file below.
            string filename = filepath + "configTemp.txt";
            StreamWriter ss = new StreamWriter(filename, false, System.Text.Encoding.UTF8);
            ss.WriteLine("model=    " + comboBoxModel.Text);
            ss.WriteLine("port=     " + comboBoxPort.Text);
            ss.WriteLine("Japanese= " + japaneseToolStripMenuItem.Checked.ToString());
            ss.WriteLine("WorkDir=  " + saveFileName);

            string[] txt = txtCmd.Lines;
            foreach (string ss2 in txt)
            {
                ss.WriteLine("command=  " + ss2);
            }
            ss.Close();
            // The old file is deleted first because File.Move throws when the destination already
            // exists.
            if (System.IO.File.Exists(filename))
            {
                if (System.IO.File.Exists(filepath + "config.txt"))
                {
                    System.IO.File.Delete(filepath + "config.txt");
                }
                System.IO.File.Move(filename, filepath + "config.txt");
            }

            //save tree
            filename = filepath + "treeTemp.bin";
            if (System.IO.File.Exists(filename))
            {
                System.IO.File.Delete(filename);
            }
            // The tree file is written as UTF-8 without a byte order mark so the "Ver0877" header
            // is the very first bytes a reader sees.
            ss = new StreamWriter(filename, false, new System.Text.UTF8Encoding(false));
            ss.Write("Ver0877" + "\r\n");
            // Uses the same record layout and header as saveTree2File, so tree.bin and a tree
            // saved from the menu share one format.
            foreach (TreeNode tn in treeView1.Nodes)
            {
                // One record per node: level, image index, format, start address, text, name,
                // width, height, each followed by a comma. A comma or percent sign in the text or
                // name is written as %2C or %25, so the later fields stay in place. Only root nodes
                // are written here; saveTree writes the descendants.
                ss.WriteLine(tn.Level + "," + tn.ImageIndex + "," + ((Folder)tn.Tag).imageFormat.ToString() + "," + ((Folder)tn.Tag).startAddress.ToString() + "," + treeField(tn.Text) + "," + treeField(tn.Name) + "," + ((Folder)tn.Tag).width.ToString() + "," + ((Folder)tn.Tag).height.ToString() + ",");
                if (tn.GetNodeCount(false) > 0)
                {
                    saveTree(tn, ss);
                }
            }

            ss.Close();
            ss.Dispose();

            // Same temp-then-replace swap as for config.txt.
            if (System.IO.File.Exists(filename))
            {
                if (System.IO.File.Exists(filepath + "tree.bin"))
                {
                    System.IO.File.Delete(filepath + "tree.bin");
                }
                System.IO.File.Move(filename, filepath + "tree.bin");
            }

            //Image data update...
            ww = new waitWhile(japaneseToolStripMenuItem.Checked ? "画像データ更新中。\r\nしばらくお待ちください。": "Image data updating.\r\nPlease wait.");
            // The message text follows the Japanese menu item's checked state. Refresh is called
            // before compile so the text is drawn before the long step runs on this thread.
            // Form1.treeChanged is then set through its static field.
            if (treeChanged)
            {
                ww.Show();

                ww.Refresh();
                compile(true, false, true);
                Form1.treeChanged = true;

                ww.Hide();
            }
            // Keeps the FROM2 address text after the form has closed.
            from2StartAddress = textBoxAddressFROM2.Text;
        }

        //Menu Event Handler
        private void changeLang_JPN()
        {
            //Menu
            this.fileToolStripMenuItem.Text = "ファイル(&F)";
            // Sets Japanese text on menus and controls, plus the two message strings that other
            // handlers show. changeLang_ENG sets the same members in English, so a control
            // relabelled in one method must be added to the other as well.
            this.newToolStripMenuItem.Text = "新しいツリー";//Current Treeをクリア
            this.openToolStripMenuItem.Text = "ツリーを開く";
            this.saveToolStripMenuItem.Text = "名前をつけてツリーを保存(&a)";
            this.exitToolStripMenuItem.Text = "メモリツールを終了";
            this.editToolStripMenuItem.Text = "編集";
            this.deleteToolStripMenuItem.Text = "削除";
            this.ToolToolStripMenuItem.Text = "ツール";
            this.createTestPatternToolStripMenuItem.Text = "テスト画像をデスクトップに作成";
            this.slidshowByMapToolStripMenuItem.Text = "Mapの画像を順次呼び出すスライドショー";
            this.englishToolStripMenuItem.Text = "English 英語";
            this.romEraseToolStripMenuItem.Text = "ROM消去";
            this.helpToolStripMenuItem.Text = "ヘルプ(&H)";
            this.aboutToolStripMenuItem.Text = "アプリについて";

            label6.Text = "型式";//Model
            label7.Text = "ポート";//Port

            this.groupBoxAspectRatio.Text = "画素ピッチと変換設定";
            // The index is saved first because Items.Clear drops the selection. Restoring it keeps
            // the same compensation mode chosen, which holds only while both language methods add
            // the three items in the same order: X, Y, none. A saved index of -1 restores no
            // selection.
            int selectedIndex = comboBoxCompensate.SelectedIndex;
            this.comboBoxCompensate.Items.Clear();
            this.comboBoxCompensate.Items.Add("X 補正");
            this.comboBoxCompensate.Items.Add("Y 補正");
            this.comboBoxCompensate.Items.Add("無補正");
            this.comboBoxCompensate.SelectedIndex = selectedIndex;

            this.buttonAspectAdj.Text = "規定値使用";

            this.groupBoxColorDepth.Text = "フォルダの色深度等設定（画像フォーマット）";
            this.radioButton1b.Text = "モノクロ";
            this.radioButton6b.Text = "6ビット色";
            this.radioButton12b.Text = "12ビット色";
            this.radioButton16b.Text = "16ビット色";
            this.radioButton16bf.Text = "16ビット色高速";
            this.radioButton24b.Text = "24ビット色";
            this.radioButtonBmp.Text = "BMPファイル";
            this.radioButton1Package.Text = "モノクロ　パッケージ";
            this.radioButton6pk.Text = "6ビット色パッケージ";
            this.radioButton12pkg.Text = "12ビット色パッケージ";
            this.radioButton24pkg.Text = "24ビット色パッケージ";
            this.radioButtonFormatNative.Text = "内部形式(推奨)";

            this.groupBox1.Text = "プレビュー";

            this.checkBoxOnModule.Text = "GTに表示";

            this.groupBoxMemory.Text = "メモリ指定";

            this.checkBoxImageRam.Text = "画像RAM";

            this.label5.Text = "FROM2の先頭2Mバイト";

            this.groupBoxExpFile.Text = "変換操作";
            this.radioButtonBin.Text = "バイナリ";
            this.buttonMap.Text = "ファイルに保存";
            this.buttonWriteDisplay.Text = "GTに書込";
            this.buttonFile2Disp.Text = "ファイル → GT";

            this.buttonOpenMapFile.Text = "Mapを開く";
            this.buttonMoveCursor.Text = "カーソル移動";

            this.buttonClearScreen.Text = "CLS(画面消去)";

            this.labelStartAddress.Text = "スタートアドレス";

            this.labelStartAdd.Text = "スタートアドレス";

            // These two fields are read later as message text; for example, ToolCannotBeFound is
            // shown when the VCOM reset tool is missing.
            ToolCannotBeFound = "Tool が見つかりません。";
            macroDataFileNotFound = "マクロデータファイルが見つかりません。";

            this.vCOMMapClearToolStripMenuItem.Text = "VCOM-USBマッピング消去";

            this.toolStripMenuItem5.Text = "タッチ閾値変更";
            this.groupBox2.Text = "Map (Enter押下又はダブルクリック)";
            this.copyFilesToWorkFolderToolStripMenuItem.Text = "ファイルを集める。";

            this.saveTreeToolStripMenuItem.Text = "ツリーを保存(&S)";

            // Items are addressed by position and index 2 is left as is, so inserting or
            // reordering context menu entries would put these labels on the wrong items.
            this.contextMenuStrip1.Items[0].Text = "フォルダを追加";
            this.contextMenuStrip1.Items[1].Text = "ファイルを追加";
            this.contextMenuStrip1.Items[3].Text = "削除";

            this.addFilesToolStripMenuItem1.Text = "ファイルを追加";

            this.btnCmdClear.Text = "クリア";

            this.buttonReadClear.Text = "クリア";
            this.groupBoxReadOut.Text = "読出";

            this.btnCmdSend.Text = "コマンド送信";
            this.groupBox3.Text = "コマンド";

            this.toolStripMenuItem5.Text = "タッチスレッショルド値変更";
            this.touchSettingPackageDataToolStripMenuItem.Text = "タッチ設定パッケージ";
            this.storeToolStripMenuItem.Text = "書込";
            this.changeMemoeySwitchToolStripMenuItem.Text = "メモリスイッチ設定";

            this.setFactoryDefaultToolStripMenuItem.Text = "工場出荷時設定";
            this.package1ToolStripMenuItem.Text = "パッケージ１";
            this.package2ToolStripMenuItem.Text = "パッケージ２";
            this.package3ToolStripMenuItem.Text = "パッケージ３";
            this.setPackage4ToolStripMenuItem.Text = "パッケージ４";
            this.touchSettingPackageSelectionToolStripMenuItem.Text = "使用パッケージ選択";
            this.selectFactoryDefaultToolStripMenuItem.Text = "工場出荷時設定";
            this.selectNo1ToolStripMenuItem.Text = "パッケージ 1";
            this.selectNo2ToolStripMenuItem.Text = "パッケージ 2";
            this.selectNo3ToolStripMenuItem.Text = "パッケージ 3";
            this.selectNo4ToolStripMenuItem.Text = "パッケージ 4";

            this.buttonAbort.Text = "中断";
            this.LabelImageResolution.Text = "画素数 (XxY)";
            this.memorySwitchesToolStripMenuItem.Text = "メモリスイッチ　読出・変更";
        }

        /// <summary>
        /// English counterpart of changeLang_JPN. It must keep setting the same members so that
        /// switching back and forth leaves no label in the other language.
        /// </summary>
        private void changeLang_ENG()
        {
            this.fileToolStripMenuItem.Text = "&File";
            this.newToolStripMenuItem.Text = "New";//Clear Current Tree
            this.openToolStripMenuItem.Text = "Open Tree";
            this.saveToolStripMenuItem.Text = "Save Tree &as";
            this.exitToolStripMenuItem.Text = "E&xit Memory Tool";
            this.editToolStripMenuItem.Text = "&Edit";
            this.deleteToolStripMenuItem.Text = "Delete";
            this.ToolToolStripMenuItem.Text = "Tool";
            this.createTestPatternToolStripMenuItem.Text = "Create Test Images";
            this.slidshowByMapToolStripMenuItem.Text = "Slideshow by Map File";
            this.englishToolStripMenuItem.Text = "English";
            this.romEraseToolStripMenuItem.Text = "Rom Erase";
            this.helpToolStripMenuItem.Text = "&Help";
            this.aboutToolStripMenuItem.Text = "About";

            label6.Text = "Model";
            label7.Text = "Port";

            this.groupBoxAspectRatio.Text = "Display Setting: Pixel Pitch/ Size, Mode";
            // Same save-clear-restore of the selection as in the Japanese method; the item order
            // must match it.
            int selectedIndex = comboBoxCompensate.SelectedIndex;
            this.comboBoxCompensate.Items.Clear();
            this.comboBoxCompensate.Items.Add("X Compensate");
            this.comboBoxCompensate.Items.Add("Y Compensate");
            this.comboBoxCompensate.Items.Add("No Compensate");
            this.comboBoxCompensate.SelectedIndex = selectedIndex;

            this.buttonAspectAdj.Text = "Call Default";

            this.groupBoxColorDepth.Text = "Folder Setting: Color Depth/Image Format";
            this.radioButton1b.Text = "1bit mono";
            this.radioButton6b.Text = "6bit color";
            this.radioButton12b.Text = "12bit color";
            this.radioButton16b.Text = "16bit color";
            this.radioButton16bf.Text = "16bit color HS";
            this.radioButton24b.Text = "24bit color";
            this.radioButtonBmp.Text = "BMP";
            this.radioButton1Package.Text = "1bit package";
            this.radioButton6pk.Text = "6bit package";
            this.radioButton12pkg.Text = "12bit package";
            this.radioButton24pkg.Text = "24bit package";
            this.radioButtonFormatNative.Text = "Native";

            this.groupBox1.Text = "Preview";

            this.checkBoxOnModule.Text = "on GT";

            this.groupBoxMemory.Text = "Memory Selection";

            this.checkBoxImageRam.Text = "ImageRAM";

            this.label5.Text = "Top2Mega of FROM2";

            this.groupBoxExpFile.Text = "Convert";
            this.radioButtonBin.Text = "Binary";
            this.buttonMap.Text = "Export File";
            this.buttonWriteDisplay.Text = "Write Display";
            this.buttonFile2Disp.Text = "File >> Disp";

            this.buttonOpenMapFile.Text = "Open Map file";
            this.buttonMoveCursor.Text = "Move Cursor";

            this.buttonClearScreen.Text = "CLS(Clear Screen)";

            this.labelStartAddress.Text = "Start Address";

            this.labelStartAdd.Text = "Start Address";

            ToolCannotBeFound = "Tool not found.";
            macroDataFileNotFound = "Macro Data File Not Found.";

            this.vCOMMapClearToolStripMenuItem.Text = "Reset VCOM USB Mapping";

            this.toolStripMenuItem5.Text = "Change Touch Threshold";
            this.groupBox2.Text = "Map (Enter or Mouse double click)";
            this.copyFilesToWorkFolderToolStripMenuItem.Text = "Collect Files";

            this.saveTreeToolStripMenuItem.Text = "&Save Tree";

            this.contextMenuStrip1.Items[0].Text = "Add Folder";
            this.contextMenuStrip1.Items[1].Text = "Add File(s)";
            this.contextMenuStrip1.Items[3].Text = "Delete";

            this.addFilesToolStripMenuItem1.Text = "Add File(s)";

            this.btnCmdClear.Text = "Clear";

            this.buttonReadClear.Text = "Clear";
            this.groupBoxReadOut.Text = "Read out";

            this.btnCmdSend.Text = "Send Command";
            this.groupBox3.Text = "Commander";

            this.toolStripMenuItem5.Text = "Change Touch Threshold";
            this.touchSettingPackageDataToolStripMenuItem.Text = "Touch Setting Package Data";
            this.storeToolStripMenuItem.Text = "Store";
            this.changeMemoeySwitchToolStripMenuItem.Text = "Change Memory Switch";
            this.setFactoryDefaultToolStripMenuItem.Text = "Set Factory Default";
            this.package1ToolStripMenuItem.Text = "Set Package1";
            this.package2ToolStripMenuItem.Text = "Set Package2";
            this.package3ToolStripMenuItem.Text = "Set Package3";
            this.setPackage4ToolStripMenuItem.Text = "Set Package4";
            this.touchSettingPackageSelectionToolStripMenuItem.Text = "Select A Package";

            this.selectFactoryDefaultToolStripMenuItem.Text = "Factory Default";
            this.selectNo1ToolStripMenuItem.Text = "Package 1";
            this.selectNo2ToolStripMenuItem.Text = "Package 2";
            this.selectNo3ToolStripMenuItem.Text = "Package 3";
            this.selectNo4ToolStripMenuItem.Text = "Package 4";

            this.buttonAbort.Text = "Abort";
            this.LabelImageResolution.Text = "Resolution (XxY)";
            this.memorySwitchesToolStripMenuItem.Text = "Memory Switches";
        }
        /// <summary>
        /// Checking this item unchecks English and applies Japanese. That uncheck raises
        /// englishToolStripMenuItem_CheckedChanged, which does nothing for an unchecked item, so
        /// the two handlers do not loop. Unchecking this item changes no text. Its checked state is
        /// what FormClosing saves as the Japanese setting.
        /// </summary>
        private void japaneseToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if (updating) return;
            
            if (japaneseToolStripMenuItem.Checked)
            {
                englishToolStripMenuItem.Checked = false;
                StartLanguage = "Japanese";
                changeLang_JPN();
            }
        }

        /// <summary>
        /// Mirror of the Japanese handler: checking English unchecks Japanese, sets StartLanguage
        /// and relabels the form, while unchecking changes nothing.
        /// </summary>
        private void englishToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if (updating) return;

            if (englishToolStripMenuItem.Checked)
            {
                japaneseToolStripMenuItem.Checked = false;
                StartLanguage = "English";
                changeLang_ENG();
            }
        }

        /// <summary>
        /// The version shown comes from the file version resource of the running assembly.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.FileVersionInfo fileVersionInfo =
            System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            MessageBox.Show("Version:" + fileVersionInfo.FileVersion
                + "\r\n\r\n"
                + "   QUARETIA GALRIVAN CORP."
                , "About GTOP", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

        }

        /// <summary>
        /// Requires a port that passes comportTest. After the OK/Cancel prompt, it sends, for each
        /// page, a header from GPMemStoreHeader followed by one 0xFF byte. The FROM2 pages go first
        /// and the GPFROM pages second, each addressed as page number times that memory's page
        /// size. All writes run on the UI thread, so the form does not respond until the last page
        /// is sent.
        /// </summary>
        private void romEraseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string atention, result;
            if (!comportTest())
            {
                MessageBox.Show("Please select port.", "GT Packer", MessageBoxButtons.OK);
                return;
            }

            if (japaneseToolStripMenuItem.Checked)
            {
                atention = "FROM2, GPFROM を消してよろしいですか？";
                result = "FROM2, GPFROMの消去を完了しました。";
            }
            else
            {
                atention = "Erasing FROM2 & GPROM. Are you sure?";
                result = "FROM2 and GPROM are Erased.";
            }

            if (MessageBox.Show(atention, "GT Packer", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                int i, dataLen;

                string portName = QuaretiaUSBCOM.CommunicationPort.comPortNumber(comboBoxPort.Text);
                int Speed;
                // A baud text that does not parse as an integer falls back to 38400.
                if (!int.TryParse(comboBoxBPS.Text, out Speed))
                {
                    Speed = 38400;
                }
                QuaretiaUSBCOM.CommunicationPort myPort = new QuaretiaUSBCOM.CommunicationPort(portName, Speed, System.IO.Ports.Parity.None);

                myPort.Open();
                int precent = 0;
                // tCont counts the pages of both loops, so the bar runs from 0 to 100 across the
                // two memories; prog is the offset the second loop adds. Example: with 100 pages
                // in each memory, GPFROM page 10 gives (10 + 100) * 100 / 200 = 55.
                int tCont = GT.FROM2_NumberOfPageForNormalUse + GT.GPFROM_NumberOfPageForNormalUse;
                int prog = GT.FROM2_NumberOfPageForNormalUse;
                byte[] d = new byte[1];
                d[0] = 0xff;

                for (i = 0; i < GT.FROM2_NumberOfPageForNormalUse; i++)
                {
                    //Erase one Page
                    myPort.Write(GT.GPMemStoreHeader(0x1, JaltaNex.GTModule.GPMemType.GPFrom2, i * GT.FROM2_PageSize, out dataLen), 0, dataLen);
                    myPort.Write(d, 0, 1);
                    // The bar changes only when the integer percent changes, not on every page.
                    // The value is clamped because ToolStripProgressBar.Value throws
                    // ArgumentOutOfRangeException outside Minimum..Maximum.
                    if (precent != i * 100 / tCont)//for Progress bar
                    {
                        precent = i * 100 / tCont;
                        int j = precent;
                        if (j < toolStripProgressBar1.Minimum)
                            j = toolStripProgressBar1.Minimum;
                        if (j > toolStripProgressBar1.Maximum)
                            j = toolStripProgressBar1.Maximum;
                        toolStripProgressBar1.Value = j;
                        this.Refresh();
                    }
                }
                for (i = 0; i < GT.GPFROM_NumberOfPageForNormalUse; i++)
                {
                    //Erase one Page
                    myPort.Write(GT.GPMemStoreHeader(0x1, JaltaNex.GTModule.GPMemType.GPFrom, i * GT.GPFROM_PageSize, out dataLen), 0, dataLen);
                    myPort.Write(d, 0, 1);
                    if (precent != (i + prog) * 100 / tCont)//for Progress bar
                    {
                        precent = (i + prog) * 100 / tCont;
                        int j = precent;
                        if (j < toolStripProgressBar1.Minimum)
                            j = toolStripProgressBar1.Minimum;
                        if (j > toolStripProgressBar1.Maximum)
                            j = toolStripProgressBar1.Maximum;
                        toolStripProgressBar1.Value = j;
                    }
                }

                MessageBox.Show(result, "GT Packer", MessageBoxButtons.OK);

                // The bar is reset only after the result box is closed, so it stays at its last
                // value while the message shows.
                toolStripProgressBar1.Value = 0;

                myPort.Close();
                myPort.Dispose();
            }
        }
        private void treeView1_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Leaving the box marks the preview as stale and sets treeChanged, so FormClosing
        /// recompiles. treeViewUpdate then rebuilds the view under a wait cursor.
        /// </summary>
        private void textBoxPitchX_Leave(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            isPicBoxPreviewUpToDate = false;
            treeChanged = true;
            treeViewUpdate();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Same steps as textBoxPitchX_Leave, for the Y pitch.
        /// </summary>
        private void textBoxPitchY_Leave(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            isPicBoxPreviewUpToDate = false;
            treeChanged = true;
            treeViewUpdate();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Same steps as textBoxPitchX_Leave, run when the keep-width box loses focus.
        /// </summary>
        private void checkBoxKeepWidth_Leave(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            isPicBoxPreviewUpToDate = false;
            treeChanged = true;
            treeViewUpdate();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Only checking the box runs treeViewUpdate; unchecking it does nothing in this handler.
        /// </summary>
        private void checkBoxOnModule_CheckedChanged(object sender, EventArgs e)
        {
            if (updating) return;

            if (checkBoxOnModule.Checked) //display image on Module
            {
                Cursor.Current = Cursors.WaitCursor;
                treeViewUpdate();
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// The timer is disabled before the port is closed, so it stops firing before previewCom is
        /// shut. The null checks let this run before any port exists, and Dispose follows even when
        /// the port was already closed.
        /// </summary>
        private void TurnOffReadout()
        {
            //Turn off readout
            timerReadout.Enabled = false;
            if (previewCom != null && previewCom.IsOpen) previewCom.Close();
            if (previewCom != null) previewCom.Dispose();
        }

        /// <summary>
        /// Checking Native unchecks dither and disables its box. Unchecking Native does not enable
        /// dither again here. The format is written into the selected node's Tag, which must hold a
        /// Folder.
        /// </summary>
        private void radioButtonFormatNative_CheckedChanged(object sender, EventArgs e)
        {
            if (updating) return;

            if (radioButtonFormatNative.Checked)
            {
                checkBoxDither.Enabled = false;
                checkBoxDither.Checked = false;
            }

            if (radioButtonFormatNative.Checked && treeView1.SelectedNode != null)
            {
                ((Folder)treeView1.SelectedNode.Tag).imageFormat = JaltaNex.GTModule.imageFormat.NativeFormat;
            }
        }

        /// <summary>
        /// The presence of the "Program Files (x86)" folder is taken as the test for 64-bit
        /// Windows. Each branch starts a different tool from a fixed path, or shows
        /// ToolCannotBeFound if that file is absent. UseShellExecute must be false for
        /// RedirectStandardOutput to be accepted. The process is started without waiting for it to
        /// finish.
        /// </summary>
        private void resetVCOMUSBMappingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (System.IO.Directory.Exists(@"C:\Program Files (x86)\"))//x64 OS
            {
                string tool = @"C:\Program Files (x86)\Noritake Galrivan\USB_VCOM_drivers\reset_vcom_usb_mapping.bat";
                if (System.IO.File.Exists(tool))
                {
                    System.Diagnostics.Process ps = new System.Diagnostics.Process();
                    ps.StartInfo.RedirectStandardOutput = true;
                    ps.StartInfo.UseShellExecute = false;
                    ps.StartInfo.FileName = tool;
                    ps.StartInfo.Arguments = "";// ファイルに渡すコマンド(引数)
                    ps.Start();
                }
                else
                {
                    MessageBox.Show(ToolCannotBeFound);
                }
            }
            else//x86 PC
            {
                string tool = @"C:\Program Files\Quaretia Galrivan\USB_VCOM_drivers\install_vcom_port_32bit.exe";
                if (System.IO.File.Exists(tool))
                {
                    System.Diagnostics.Process ps = new System.Diagnostics.Process();
                    ps.StartInfo.RedirectStandardOutput = true;
                    ps.StartInfo.UseShellExecute = false;
                    ps.StartInfo.FileName = tool;
                    ps.StartInfo.Arguments = "";// ファイルに渡すコマンド(引数)
                    ps.Start();
                }
                else
                {
                    MessageBox.Show(ToolCannotBeFound);
                }
            }
        }

        /// <summary>
        /// The index is compared with the last handled one, so an event that ends on the same
        /// index, as the language methods' restore does, causes no rebuild. The stored index is
        /// updated only after the rebuild has run.
        /// </summary>
        private void comboBoxCompensate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxCompensate.SelectedIndex != oldComboBoxCompensateSelectedIndex)
            {
                Cursor.Current = Cursors.WaitCursor;
                isPicBoxPreviewUpToDate = false;
                treeChanged = true;
                treeViewUpdate();
                Cursor.Current = Cursors.Default;
                oldComboBoxCompensateSelectedIndex = comboBoxCompensate.SelectedIndex;
            }
        }

        private void textBoxFolderStartAdd_TextChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Applies textBoxFolderStartAdd to the selected node when addressValidate accepts the
        /// text; image indexes other than 1 and 5 are ignored. For index 1 the Folder gets the
        /// address directly. For index 5 the value goes into one of the four memory address boxes,
        /// and that box's TextChanged handler stores it in the root Folder and echoes it back here.
        /// </summary>
        private void checkStartAddress()
        {
            if (treeView1.SelectedNode == null)
                return;
            int n;
            if (addressValidate(textBoxFolderStartAdd.Text, out n))
            {
                switch (treeView1.SelectedNode.ImageIndex)
                {
                    case 1:
                        ((Folder)treeView1.SelectedNode.Tag).startAddress = n;
                        if (treeView1.SelectedNode.Text == "Design_Folder")
                            textBoxFolderStartAdd.Text = n.ToString("X") + "h";
                        break;

                    case 5:
                        // Negative values become 0 before being formatted into a memory address
                        // box.
                        if (n <= 0)
                            n = 0;
                        switch (treeView1.SelectedNode.Name)
                        {
                            case "tnImageRAM":
                                textBoxAddressImageRam.Text = n.ToString("X") + "h";
                                break;
                            case "tnFROM2":
                                textBoxAddressFROM2.Text = n.ToString("X") + "h";
                                break;
                            case "tnGPRAM":
                                textBoxAddressGPRAM.Text = n.ToString("X") + "h";
                                break;
                            case "tnGPFROM":
                                textBoxAddressGPROM.Text = n.ToString("X") + "h";
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// On a valid address, stores it in the Folder of root node tnImageRAM. Nodes.Find with
        /// false searches only top-level nodes, so a root with that name must exist for the [0]
        /// index to succeed. If that node is selected, the folder box mirrors the value; for
        /// example, 2097152 becomes "200000h".
        /// </summary>
        private void textBoxAddressImageRam_TextChanged(object sender, EventArgs e)
        {
            int n;
            if (addressValidate(textBoxAddressImageRam.Text, out n))
            {
                TreeNode tn = treeView1.Nodes.Find("tnImageRAM", false)[0];
                ((Folder)tn.Tag).startAddress = n;
                if (treeView1.SelectedNode != null && treeView1.SelectedNode.Name == "tnImageRAM")
                    textBoxFolderStartAdd.Text = n.ToString("X") + "h";
            }
        }

        /// <summary>
        /// Same as the ImageRAM handler, for root node tnFROM2.
        /// </summary>
        private void textBoxAddressFROM2_TextChanged(object sender, EventArgs e)
        {
            int n;
            if (addressValidate(textBoxAddressFROM2.Text, out n))
            {
                TreeNode tn = treeView1.Nodes.Find("tnFROM2", false)[0];
                ((Folder)tn.Tag).startAddress = n;
                if (treeView1.SelectedNode != null && treeView1.SelectedNode.Name == "tnFROM2")
                    textBoxFolderStartAdd.Text = n.ToString("X") + "h";
            }
        }

        /// <summary>
        /// Same as the ImageRAM handler, for root node tnGPRAM.
        /// </summary>
        private void textBoxAddressGPRAM_TextChanged(object sender, EventArgs e)
        {
            int n;
            if (addressValidate(textBoxAddressGPRAM.Text, out n))
            {
                TreeNode tn = treeView1.Nodes.Find("tnGPRAM", false)[0];
                ((Folder)tn.Tag).startAddress = n;
                if (treeView1.SelectedNode != null && treeView1.SelectedNode.Name == "tnGPRAM")
                    textBoxFolderStartAdd.Text = n.ToString("X") + "h";
            }
        }

        /// <summary>
        /// Same as the ImageRAM handler; note that this box maps to the root node named tnGPFROM.
        /// </summary>
        private void textBoxAddressGPROM_TextChanged(object sender, EventArgs e)
        {
            int n;
            if (addressValidate(textBoxAddressGPROM.Text, out n))
            {
                TreeNode tn = treeView1.Nodes.Find("tnGPFROM", false)[0];
                ((Folder)tn.Tag).startAddress = n;
                if (treeView1.SelectedNode != null && treeView1.SelectedNode.Name == "tnGPFROM")
                    textBoxFolderStartAdd.Text = n.ToString("X") + "h";
            }
        }

        /// <summary>
        /// Copies every file node into the chosen folder, then saves the tree there under the
        /// current file name. For example, saveFileName "D:\proj\a.nor" and folder "E:\out" give
        /// "E:\out\a.nor". If no saved file exists, the name is "tree.nor". The order matters:
        /// copyFileTool rewrites the node names before saveTree2File writes them, and saveFileName
        /// is switched first so the tree is written into the new folder.
        /// </summary>
        private void copyFilesToWorkFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();

            fbd.Description = "Select Folder";
            fbd.RootFolder = Environment.SpecialFolder.Desktop;
            // A starting folder is offered only when a backslash appears after index 1, so an
            // empty name or a bare file name opens the dialog at the desktop root.
            if (saveFileName.IndexOf("\\") > 1)
            {
                fbd.SelectedPath = saveFileName.Substring(0, saveFileName.LastIndexOf("\\"));
            }
            fbd.ShowNewFolderButton = true;
            if (fbd.ShowDialog(this) == DialogResult.OK)
            {
                string destPath;
                if (System.IO.File.Exists(saveFileName))
                    destPath = fbd.SelectedPath + saveFileName.Substring(saveFileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                else
                    destPath = fbd.SelectedPath + "\\tree.nor";

                foreach (TreeNode tn in treeView1.Nodes)
                {
                    copyFileTool(tn, fbd.SelectedPath);
                }
                saveFileName = destPath;
                saveTree2File();
            }
        }
        /// <summary>
        /// Recurses through the tree. Nodes with ImageIndex Folder, 5 or 6 become directories
        /// mirroring TreeNode.FullPath under targetFolder. Any other node is a file whose Name
        /// holds its path: a single leading backslash means a path relative to the folder of
        /// saveFileName, while anything else, including a UNC "\\" path, is used as given. A source
        /// file that does not exist is skipped and its node left unchanged.
        /// </summary>
        private void copyFileTool(TreeNode tn, string targetFolder)
        {
            string fpath = tn.FullPath;

            if (tn.ImageIndex == (int)FolderImage.Folder || tn.ImageIndex == 5 || 
                tn.ImageIndex == 6)
            {
                if (!System.IO.Directory.Exists(targetFolder + "\\" + fpath))
                {
                    System.IO.Directory.CreateDirectory(targetFolder + "\\" + fpath);
                }
                foreach (TreeNode tn2 in tn.Nodes)
                {
                    copyFileTool(tn2, targetFolder);
                }
            }
            else
            {
                string ext = "";
                // When the node text carries no extension, the one from Name is added. For
                // example, FullPath "FROM2\logo" with Name "C:\img\logo.bmp" gives ext ".bmp" and
                // target "...\FROM2\logo.bmp". A dot anywhere in FullPath, even in a folder name,
                // leaves ext empty.
                if (tn.FullPath.IndexOf(".") == -1 && tn.Name.LastIndexOf(".") > 0)
                {
                    ext = tn.Name.Substring(tn.Name.LastIndexOf("."));
                }
                if (tn.Name.StartsWith(@"\\") || !tn.Name.StartsWith(@"\"))
                {
                    if (System.IO.File.Exists(tn.Name))
                    {
                        string org = tn.Name;
                        try
                        {
                            // The node name is changed to a project-relative path before the copy;
                            // a failed copy is reported and puts the old name back, so the tree
                            // keeps pointing at the file.
                            tn.Name = @"\" + fpath + ext;
                            if (System.IO.File.Exists(org))
                            {
                                // A file already at its target path is not copied, because
                                // deleting it first would destroy the only copy. Full paths are
                                // compared, since the two names may use different separators.
                                if (System.IO.Path.GetFullPath(org) != System.IO.Path.GetFullPath(targetFolder + "\\" + fpath + ext))
                                {
                                    // File.Copy without the overwrite flag throws if the target
                                    // exists, so an existing target is deleted first.
                                    if (System.IO.File.Exists(targetFolder + "\\" + fpath + ext))
                                        System.IO.File.Delete(targetFolder + "\\" + fpath + ext);
                                    System.IO.File.Copy(org, targetFolder + "\\" + fpath + ext);
                                }
                            }
                            else
                                MessageBox.Show("Missing file: \r\n" + org);
                        }
                        catch (Exception ex)
                        {
                            tn.Name = org;
                            MessageBox.Show("Fail to copy file: \r\n" + org + "\r\n" + ex.Message);
                        }
                    }
                }
                else//proj internal file
                {
                    // Rebuilds the full source path from the tree file's folder without its
                    // trailing separator. For example, "D:\proj\a.nor" with Name "\FROM2\logo.bmp"
                    // gives "D:\proj\FROM2\logo.bmp". The node is renamed to the new relative
                    // form, and the copy is skipped when source and target are the same string.
                    string filepath = saveFileName.Substring(0, saveFileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar)) + tn.Name;
                    if (System.IO.File.Exists(filepath))
                    {
                        tn.Name = @"\" + fpath + ext;
                        if (System.IO.File.Exists(filepath))
                        {
                            if (filepath != targetFolder + "\\" + fpath + ext)
                            {
                                if (System.IO.File.Exists(targetFolder + "\\" + fpath + ext))
                                    System.IO.File.Delete(targetFolder + "\\" + fpath + ext);
                                System.IO.File.Copy(filepath, targetFolder + "\\" + fpath + ext);
                            }
                        }
                        else
                            MessageBox.Show("Missing file: \r\n" + filepath);
                    }
                }
            }
        }

        /// <summary>
        /// Makes the tree file's folder the process current directory, so relative paths used later
        /// resolve there. It then overwrites saveFileName with the header and one record per node,
        /// as FormClosing does, in UTF-8 without a byte order mark. saveFileName must include a
        /// directory for GetDirectoryName to yield one.
        /// </summary>
        private void saveTree2File()
        {
            System.IO.Directory.SetCurrentDirectory((System.IO.Path.GetDirectoryName(saveFileName)));
            StreamWriter ss = new StreamWriter(saveFileName, false, new System.Text.UTF8Encoding(false));

            ss.Write("Ver0877" + "\r\n");
            foreach (TreeNode tn in treeView1.Nodes)
            {
                ss.WriteLine(tn.Level + "," + tn.ImageIndex + "," + ((Folder)tn.Tag).imageFormat.ToString() + "," + ((Folder)tn.Tag).startAddress.ToString() + "," + treeField(tn.Text) + "," + treeField(tn.Name) + "," + ((Folder)tn.Tag).width.ToString() + "," + ((Folder)tn.Tag).height.ToString() + ",");
                if (tn.GetNodeCount(false) > 0)
                {
                    saveTree(tn, ss);
                }
            }
            ss.Close();
            ss.Dispose();
        }

        /// <summary>
        /// If the current tree file exists, the tree is saved in place. Otherwise the Save As
        /// handler runs, so a new tree asks for a name.
        /// </summary>
        private void saveTreeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (System.IO.File.Exists(saveFileName))
            {
                saveTree2File();
            }
            else
            {
                saveToolStripMenuItem_Click(sender, e);
            }

        }

        //Menu Events -End


        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which saves config.txt and tree.bin and recompiles if the
            // tree changed.
            Close();
        }

        /// <summary>
        /// checkCommport(true) runs before addContextMenu2txtCmd on every port change.
        /// </summary>
        private void comboBoxPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            checkCommport(true);
            addContextMenu2txtCmd();
        }
    }
}
