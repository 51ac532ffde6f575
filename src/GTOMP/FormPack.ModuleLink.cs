/*
 * Part of the packer form that talks to a GT display module over a serial port and edits the
 * project tree. checkCommport probes the module through the shared previewCom port and reports the
 * result in two ways: it fills the status label and packs the firmware bytes into firmVersion.
 * Other code reads the label's length as the connected flag. The touch package, package selection
 * and memory switch commands follow one order: probe through comportTest and checkCommport, gate
 * on firmVersion, then send over a CommunicationPort of their own. The readout timer dumps
 * whatever previewCom receives as hex and text, and the remaining handlers keep tree node icons,
 * folder resolution and image format in step with the controls.
 */
#region Includes
using System;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Text;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Management;
using JaltaNex;
using QuaretiaUSBCOM;
#endregion

namespace GTOMP
{
    public partial class FormPack : Form
    {
        #region error checking
        /// <summary>
        /// Probes the module and rebuilds the status label; when prompt is false, failures only
        /// change the label and no message box appears.
        /// </summary>
        private void checkCommport(bool prompt)
        {
            // Converts the combo box text with comPortNumber before use, unlike the per-command
            // ports, which take comboBoxPort.Text unchanged.
            string portText = CommunicationPort.comPortNumber(comboBoxPort.Text);
            int bps;
            bool createCom = false;

            // Baud rate rule shared by every command in this file: empty, "Default" or unparseable
            // text gives 38400, so "115200" gives 115200 but "fast" gives 38400.
            if (comboBoxBPS.Text == "")
            {
                bps = 38400;
            }
            else if (comboBoxBPS.Text == "Default")
            {
                bps = 38400;
            }
            else
            {
                if (!System.Int32.TryParse(comboBoxBPS.Text, out bps))
                {
                    bps = 38400;
                }
            }

            // Reuses the existing previewCom unless it is null, disposed or bound to a different
            // port name; createCom records that it was built here, so only such a port is disposed
            // on exit.
            if ((previewCom == null) || previewCom.disposed || (portText != CommunicationPort.PortName))
            {
                createCom = true;
                previewCom = new CommunicationPort(portText, bps, Parity.None);
            }

            // firmVersion starts from zero so the shifts below build it from scratch, and the
            // readout timer is stopped so it does not consume the probe replies.
            firmVersion = 0;
            timerReadout.Enabled = false;
            groupBoxReadOut.Visible = false;
            splitter4.Visible = false;
            try
            {
                if (!previewCom.IsOpen)
                    previewCom.Open();
            }
            catch
            {
                // "Display connection fail." is 24 characters, under the 25 that comportTest and
                // btnCmdSend_Click treat as the connected threshold, so this text marks the port
                // as not connected.
                toolStripStatusLabelDisplayStatus.Text = "Display connection fail.";
                if (prompt)
                    System.Windows.Forms.MessageBox.Show("Fail to open comport.");
                enableFileButtons(true);
                if (previewCom != null && !previewCom.disposed)
                {
                    if (createCom)
                        previewCom.Dispose();
                }
                return;
            }

            if (!previewCom.IsOpen)
            {
                enableFileButtons(true);
                if (createCom)
                    previewCom.Dispose();
                comboBoxPort.Text = "";
                toolStripStatusLabelDisplayStatus.Text = "Display connection fail.";
                if (createCom)
                    previewCom.Dispose();
                return;
            }

            // A short timeout keeps the touch off write and the flush quick; flushing after it
            // discards touch bytes already queued, so they cannot be read as the status replies
            // below.
            previewCom.ReadTimeout = 10;
            int len;
            //Touch panel data Transmit OFF
            previewCom.Write(GT.TouchPanelDataTransmitOnOff(GTModule.touchPanelDataTransmit.off, out len), 0, len);
            previewCom.flashReceivBuffer();
            // Each status query waits up to 2 seconds per byte; a missing byte throws and lands in
            // the catch that marks the connection failed.
            previewCom.ReadTimeout = 2000;
            try
            {
                //Display Status
                //B
                toolStripStatusLabelDisplayStatus.Text = "Display Status: B";
                // Every query reply is read the same way: three header bytes are skipped, then a
                // fixed count of payload bytes is appended to the label as characters (4 here, 4
                // for F, 15 for type, 3 for each resolution axis).
                previewCom.Write(GT.DisplayStatusSend(0x01, out len), 0, len);
                previewCom.ReadByte();	//drop $02
                previewCom.ReadByte();	//drop len
                previewCom.ReadByte();	//drop id
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + " F";

                //F
                previewCom.Write(GT.DisplayStatusSend(0x02, out len), 0, len);
                previewCom.ReadByte();	//drop $02
                previewCom.ReadByte();	//drop len
                previewCom.ReadByte();	//drop id
                byte tmp = previewCom.ReadByte();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)tmp).ToString();
                // The four F bytes are packed big-endian into firmVersion: bytes 0x01, 0x02, 0x03,
                // 0x04 become 0x01020304, so the callers' numeric comparison orders versions by
                // their first byte.
                firmVersion |= tmp;
                tmp = previewCom.ReadByte();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)tmp).ToString();
                firmVersion <<= 8;
                firmVersion |= tmp;
                tmp = previewCom.ReadByte();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)tmp).ToString();
                firmVersion <<= 8;
                firmVersion |= tmp;
                tmp = previewCom.ReadByte();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)tmp).ToString();
                firmVersion <<= 8;
                firmVersion |= tmp;
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + " Type=";

                // Module Type
                previewCom.Write(GT.DisplayStatusSend(0x30, out len), 0, len);
                previewCom.ReadByte();	//drop $02
                previewCom.ReadByte();	//drop len
                previewCom.ReadByte();	//drop id
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + " Resolution=";

                // Resolution X
                previewCom.Write(GT.DisplayStatusSend(0x40, out len), 0, len);
                previewCom.ReadByte();	//drop $02
                previewCom.ReadByte();	//drop len
                previewCom.ReadByte();	//drop id
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + " x ";

                // Resolution Y
                previewCom.Write(GT.DisplayStatusSend(0x41, out len), 0, len);
                previewCom.ReadByte();	//drop $02
                previewCom.ReadByte();	//drop len
                previewCom.ReadByte();	//drop id
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + ((Char)previewCom.ReadByte()).ToString();
                // Any reply that reaches here makes the label far longer than 25 characters, which
                // the rest of the form reads as connected.
                toolStripStatusLabelDisplayStatus.Text = toolStripStatusLabelDisplayStatus.Text + "  Connected";

            }
            catch
            {
                if (prompt)
                    System.Windows.Forms.MessageBox.Show("GT module is not responding.\r\nPlease try again.");
                toolStripStatusLabelDisplayStatus.Text = "Display connection fail.";
                if (previewCom != null && !previewCom.disposed)
                    previewCom.Dispose();
            }
            // A port created only for this probe is closed again; firmVersion and the label keep
            // the result, and the command methods open their own port afterwards.
            if (createCom)
            {
                previewCom.Close();
                previewCom.Dispose();
            }
        }
        #endregion
        #region context menu with treeView

        /// <summary>
        /// Adds files chosen in a multi-select dialog under the folder that owns the selected node.
        /// </summary>
        private void addFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null)	//just in case?
            {
                TreeNode tn = treeView1.SelectedNode;

                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                openFileDialog1.Multiselect = true;
                if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    //find parent folder
                    while ((tn.ImageIndex != (int)FolderImage.Folder) && (tn.ImageIndex != 5) && (tn.ImageIndex != 6) && (tn.Level != 0))
                        tn = tn.Parent;
                    addNode(tn, openFileDialog1.FileNames);
                }
                openFileDialog1.Dispose();
            }
            else
            {
                // The warning language follows the Japanese menu check, as do the other bilingual
                // messages in this file.
                if (japaneseToolStripMenuItem.Checked)
                    System.Windows.Forms.MessageBox.Show("ツリーのノードを選んでください。");
                else
                    System.Windows.Forms.MessageBox.Show("Please select a tree node.");
            }
        }
        #endregion

        #region command sender/ reader
        private void btnCmdClear_Click(object sender, EventArgs e)
        {
            txtCmd.Placeholder = "' Enter Hex codes or Right click here.\r\n";
            txtCmd.Text = "";
        }

        /// <summary>
        /// Stops any running preview first, then probes only if the label does not already show a
        /// connection. The readout is started before the command is sent, so the module's reply
        /// shows in the readout box.
        /// </summary>
        private void btnCmdSend_Click(object sender, EventArgs e)
        {
            enableCommandButtons(false);
            breakPreviewAsync();

            if (toolStripStatusLabelDisplayStatus.Text.Length < 25)
            {
                checkCommport(true);
            }
            if (toolStripStatusLabelDisplayStatus.Text.Length > 25)
            {
                startGTReadOut();
                sendCommandCodeFromCommander();
            }
            enableCommandButtons(true);
        }
        #endregion

        #region touch panel parameter download
        /// <summary>
        /// One step of a table-driven, right-shifting CRC-16: the low byte of crc XOR the input
        /// byte selects a table entry, which is XORed into crc shifted right by 8. The table is
        /// built on first use.
        /// </summary>
        ushort update_crc_16(ushort crc, byte c)
        {
            // The mask keeps only the input byte's bits, so short_c always lies in 0..255.
            int short_c = 0x00ff & (short)c;
            int tmp;
            if (!crc_tab16_init)
                init_crc16_tab();
            tmp = crc ^ short_c;
            crc = (ushort)((crc >> 8) ^ crc_tab16[tmp & 0xff]);
            return crc;
        }
        /// <summary>
        /// Fills crc_tab16 with the CRC of each byte value 0..255. Bits are taken least significant
        /// first; when the low bit of crc XOR c is set, the shifted crc is XORed with CRC_POLY_16.
        /// </summary>
        void init_crc16_tab()
        {
            ushort i;
            ushort j;
            ushort crc;
            ushort c;

            for (i = 0; i < 256; i++)
            {
                crc = 0;
                c = i;

                for (j = 0; j < 8; j++)
                {
                    if (((crc ^ c) & 0x1) > 0)
                        crc = (ushort)((crc >> 1) ^ CRC_POLY_16);
                    else
                        crc = (ushort)(crc >> 1);
                    c >>= 1;
                }
                crc_tab16[i] = crc;
            }
            // Set last, so update_crc_16 rebuilds the table until it is completely filled.
            crc_tab16_init = true;
        }

        /// <summary>
        /// XORs a 1024-byte touch settings image in place with touch_params_key; buffers of any
        /// other length are left unchanged.
        /// </summary>
        void decript(ref byte[] data_buffer)
        {
            if (data_buffer.Length != 1024)
                return;
            // The start index comes from the last two bytes read little-endian, shifted right by 5
            // and masked to 10 bits. For example, 0x40 and 0x12 give 0x1240 >> 5 = 146, so key
            // byte 146 is used first.
            ushort c = (ushort)(0x03ff & ((data_buffer[1022] + (data_buffer[1023] << 8)) >> 5));
            for (int i = 0; i < (data_buffer.Length - 2); i++)    //'CRC 2 mojiwo syori sinai
            {
                data_buffer[i] ^= touch_params_key[c++];
                // The index wraps at 1024: after key byte 1023 it returns to 0, so
                // touch_params_key needs at least 1024 entries.
                c &= 0x03ff;
            }

        }
        /// <summary>
        /// Stores a 1024-byte .bin touch settings file in the module's package slot num. The file
        /// bytes are sent exactly as read, after a header built by
        /// GT.TouchSettingPackageDataStoreHeader.
        /// </summary>
        private void storeTouchPackage(int num)
        {
            // The command port is released and the module probed before a new port is built on the
            // same COM name.
            closeCommandCom();
            if (!comportTest())
            {
                MessageBox.Show("Please select port.", "GT Packer", MessageBoxButtons.OK);
                return;
            }

            int bps;
            if (comboBoxBPS.Text == "")
            {
                bps = 38400;
            }
            else if (comboBoxBPS.Text == "Default")
            {
                bps = 38400;
            }
            else
            {
                if (!System.Int32.TryParse(comboBoxBPS.Text, out bps))
                {
                    bps = 38400;
                }
            }
            CommunicationPort com = new CommunicationPort(comboBoxPort.Text,
                                                             bps,
                                                             Parity.None);

            // Probing again refreshes firmVersion for the gate below, even if comportTest just
            // probed.
            checkCommport(true);

            // Modules whose packed firmware value is below this constant get a message, and
            // nothing is sent.
            if (firmVersion < 825111088)
            {
                if (japaneseToolStripMenuItem.Checked)
                    MessageBox.Show("ファームバージョン　1.20以降が必要です。");
                else
                    MessageBox.Show("Firmware version 1.20 or later is required.");
                return;
            }

            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            if (openFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            try
            {
                FileStream fs = new FileStream(openFileDialog1.FileName, FileMode.Open);
                // The file length is checked before reading it: only exactly 1024 bytes are
                // accepted.
                if (fs.Length != 1024)
                {
                    fs.Dispose();
                    MessageBox.Show("Wrong file size.");
                    return;
                }
                fs.Dispose();

                string str = openFileDialog1.FileName;
                // The extension test is case-insensitive, so "touch.BIN" passes. A name with no
                // dot gives LastIndexOf of -1, so the whole name is compared with "bin".
                if (str.Substring(str.LastIndexOf(".") + 1).ToLower() != "bin")
                {
                    MessageBox.Show("Wrong file extension.");
                    return;
                }
                byte[] data_buffer = File.ReadAllBytes(str);
                byte[] data_header = File.ReadAllBytes(str);
                string file_string;
                // isTPSetting validates the content; file_string is not used afterwards.
                if ((data_buffer.Length != 1024) || !isTPSetting(data_header, out file_string))
                {
                    MessageBox.Show("Wrong file or broken.");
                    return;
                }
                if (com != null)
                {
                    com.Open();

                    int len;
                    // The header and the 1024 data bytes are written back to back on one open
                    // port, with no reply read.
                    com.Write(GT.TouchSettingPackageDataStoreHeader(num, out len), 0, len);
                    com.Write(data_buffer, 0, data_buffer.Length);
                    com.Close();
                    com.Dispose();
                }
                else
                    MessageBox.Show("Comport open error.");
            }
            catch
            {
                // Any failure in the try, including opening the port, closes and disposes com and
                // reports a file error.
                com.Close();
                com.Dispose();
                MessageBox.Show("File Open Error;");
            }
            finally
            {
                openFileDialog1.Dispose();
            }
        }

        #endregion
        /// <summary>
        /// Nodes with icon 7 or 8 switch icons by name: text starting with digit 1 to 4 gets icon
        /// 7, anything else gets 8. For example, "3_panel" gets 7 and "5_panel" or "" gets 8.
        /// </summary>
        private void treeView1_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            TreeNode tn = e.Node;
            if ((tn.ImageIndex == 7) || (tn.ImageIndex == 8))
            {
                int i;
                string str;
                // A null Label means the edit was cancelled, so the node's existing text is
                // checked instead.
                if (e.Label == null)
                    str = tn.Text;
                else
                    str = e.Label;
                if ((str.Length > 0) && Int32.TryParse(str.Substring(0, 1), out i) && (i >= 1) && (i <= 4))
                    tn.ImageIndex = 7;
                else
                    tn.ImageIndex = 8;
            }

        }
        /// <summary>
        /// Selects the node under the pointer on any button press, so a right click opens the
        /// context menu for that node. A click on empty space disables the menu and hides the
        /// previews.
        /// </summary>
        private void treeView1_MouseDown(object sender, MouseEventArgs e)
        {
            treeView1.SelectedNode = treeView1.GetNodeAt(e.X, e.Y);
            if (treeView1.SelectedNode == null)
            {
                treeView1.ContextMenuStrip.Enabled = false;
                textBoxPreview.Visible = false;
                pictureBoxPreview.Visible = false;
                imageFormatEnable(false);

                return;
            }
            else
            treeView1.ContextMenuStrip.Enabled = true;
        }

        private void storeNo1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The four store items map to package slots 1 to 4.
            storeTouchPackage(1);
        }

        private void storeNo2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            storeTouchPackage(2);
        }

        private void storeNo3ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            storeTouchPackage(3);
        }

        private void storeNo4ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            storeTouchPackage(4);
        }

        private void selectNo1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            selectTouchPackage(1);
        }

        private void selectNo2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            selectTouchPackage(2);
        }

        private void selectNo3ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            selectTouchPackage(3);
        }

        private void selectNo4ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            selectTouchPackage(4);
        }

        private void selectFactoryDefaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Factory default is selected by sending slot 0; the other selection items pass 1 to
            // 4.
            selectTouchPackage(0);
        }

        /// <summary>
        /// Tells the module which stored touch package to use, with num 0 from the factory default
        /// item. The checks follow the same order as storeTouchPackage.
        /// </summary>
        private void selectTouchPackage(int num)
        {
            closeCommandCom();
            if (!comportTest())
            {
                MessageBox.Show("Please select port.", "GT Packer", MessageBoxButtons.OK);
                return;
            }

            int bps;
            if (comboBoxBPS.Text == "")
            {
                bps = 38400;
            }
            else if (comboBoxBPS.Text == "Default")
            {
                bps = 38400;
            }
            else
            {
                if (!System.Int32.TryParse(comboBoxBPS.Text, out bps))
                {
                    bps = 38400;
                }
            }
            CommunicationPort com = new CommunicationPort(comboBoxPort.Text,
                                                             bps,
                                                             Parity.None);

            checkCommport(true);

            if (firmVersion < 825111088)
            {
                if (japaneseToolStripMenuItem.Checked)
                    MessageBox.Show("ファームバージョン　F1.20以降が必要です。");
                else
                    MessageBox.Show("Firmware version F1.20 or later is required.");
                if (com.IsOpen)
                    com.Close();
                return;
            }
            if (com != null)
            {
                com.Open();
                int len;
                com.Write(GT.TouchSettingPackageSelection(num, out len), 0, len);
                com.Close();
                com.Dispose();
            }
            else
            {
                if (japaneseToolStripMenuItem.Checked)
                    MessageBox.Show("表示器との通信に失敗しました。");
                else
                    MessageBox.Show("Fail to communicate with GT display.");
            }
        }

        private void buttonReadClear_Click(object sender, EventArgs e)
        {
            textBoxReadOut.Text = "";
            // Resetting the column count makes the next readout line start at byte 0 of 16.
            readoutDigit = 0;
        }
        /// <summary>
        /// Returns whether a port is chosen and the module answered. An empty port choice also
        /// disposes previewCom. A label under 25 characters triggers a silent probe, and the label
        /// length afterwards decides the result.
        /// </summary>
        private bool comportTest()
        {
            if (comboBoxPort.Text == "")
            {
                if (previewCom != null && !previewCom.disposed)
                {
                    previewCom.Dispose();
                }
                return false;
            }
            if (toolStripStatusLabelDisplayStatus.Text.Length < 25)
            {
                checkCommport(false);
                if (toolStripStatusLabelDisplayStatus.Text.Length < 25)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stops the preview and closes the command port so the port can be changed, then opens the
        /// port list. The refresh button itself stays disabled here.
        /// </summary>
        private void buttonPortRefresh_Click(object sender, EventArgs e)
        {
            enableCommandButtons(false);
            breakPreviewAsync();
            closeCommandCom();
            buttonPortRefresh.Enabled = false;
            comboBoxPort.DroppedDown = true;
            enableCommandButtons(true);
        }

        private void buttonReadStart_Click(object sender, EventArgs e)
        {
            startGTReadOut();
        }

        /// <summary>
        /// Readout depends on previewCom being open; the tick stops itself otherwise.
        /// </summary>
        private void startGTReadOut()
        {
            timerReadout.Enabled = true;
            splitter4.Visible = true;
            groupBoxReadOut.Visible = true;
            groupBoxReadOut.Enabled = true;
        }

        /// <summary>
        /// Drains all bytes waiting on previewCom on each tick and writes them to textBoxReadOut as
        /// lines of up to 16 hex values, each followed by its text form.
        /// </summary>
        private void timerReadout_Tick(object sender, EventArgs e)
        {
            bool i = false;
            // readoutString is only seeded with "text: " when null; later text lines begin with
            // "\r\nTEXT: " or, after a tick's final flush, an empty string.
            if (readoutString == null)
                readoutString = "text: ";
            if ((previewCom == null) || !previewCom.IsOpen || previewCom.disposed)
            {
                timerReadout.Enabled = false;
                return;
            }

            // With a 2 ms timeout, ReadByte throws as soon as the buffer is empty; the empty catch
            // uses that to end the loop.
            previewCom.ReadTimeout = 2;
            try
            {
                byte b;
                while (true)
                {

                    b = previewCom.ReadByte();
                    // Bytes 16 and 40 close the current line before they are printed, so each
                    // starts a new line.
                    if (b == 16 || b == 40)
                    {
                        textBoxReadOut.AppendText(readoutString);
                        textBoxReadOut.AppendText("\r\n");
                        readoutDigit = 0;
                        readoutString = "\r\nTEXT: ";
                    }
                    textBoxReadOut.AppendText(b.ToString("X2") + " ");
                    // Text form: control bytes show as '?', space as '.', and others are decoded
                    // as ASCII. For example, 0x41 0x20 0x05 prints "41 20 05 " with text "A.?".
                    if (b < 0x20)
                        readoutString = readoutString + "?";
                    else if (b == 0x020)
                        readoutString = readoutString + ".";
                    else
                        readoutString = readoutString + System.Text.Encoding.ASCII.GetString(new byte[] { b });
                    if ((++readoutDigit) >= 16)
                    {
                        readoutDigit = 0;
                        textBoxReadOut.AppendText(readoutString);
                        textBoxReadOut.AppendText("\r\n");
                        readoutString = "\r\nTEXT: ";
                    }
                    i = true;

                }
            }
            catch
            {
            }
            // Only a tick that read at least one byte flushes the partial text line and adds a
            // blank line.
            if (i)
            {
                readoutDigit = 0;
                textBoxReadOut.AppendText(readoutString);
                readoutString = "";
                textBoxReadOut.AppendText("\r\n\r\n");
            }
        }

        /// <summary>
        /// Leaving the form releases the command port and validates the start address when
        /// Design_Folder is selected. The FROM2 address is saved here and restored in
        /// FormPack_Activated.
        /// </summary>
        private void FormPack_Deactivate(object sender, EventArgs e)
        {
            closeCommandCom();
            if (treeView1.SelectedNode != null && treeView1.SelectedNode.ImageIndex == (int)FolderImage.Folder && treeView1.SelectedNode.Text == "Design_Folder")
                checkStartAddress();

            from2StartAddress = textBoxAddressFROM2.Text;

        }

        private void setFactoryDefaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Memory switch 63 takes 0 for factory default and 1 to 4 for the packages.
            setMemorySw(63, 0);
        }

        private void package1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setMemorySw(63, 1);
        }

        private void package2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setMemorySw(63, 2);
        }

        private void package3ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setMemorySw(63, 3);
        }

        private void setPackage4ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setMemorySw(63, 4);
        }
        /// <summary>
        /// Writes one memory switch value, using the same port, probe and firmware checks as the
        /// touch package methods.
        /// </summary>
        private void setMemorySw(int sw, int data)
        {
            closeCommandCom();
            if (!comportTest())
            {
                MessageBox.Show("Please select port.", "GT Packer", MessageBoxButtons.OK);
                return;
            }

            int bps;
            if (comboBoxBPS.Text == "")
            {
                bps = 38400;
            }
            else if (comboBoxBPS.Text == "Default")
            {
                bps = 38400;
            }
            else
            {
                if (!System.Int32.TryParse(comboBoxBPS.Text, out bps))
                {
                    bps = 38400;
                }
            }

            CommunicationPort com = new CommunicationPort(comboBoxPort.Text,
                                                             bps,
                                                             Parity.None);

            checkCommport(true);

            if (firmVersion < 825111088)
            {
                if (japaneseToolStripMenuItem.Checked)
                    MessageBox.Show("ファームバージョン　F1.20以降が必要です。");
                else
                    MessageBox.Show("Firmware version F1.20 or later is required.");
                if (com.IsOpen)
                    com.Close();
                return;
            }
            int len;
            // The setting is sent between the enter and leave setup mode commands, in this order,
            // on a single open port; no replies are read.
            com.Open();
            com.Write(GT.userSetupModeIn(out len), 0, len);
            com.Write(GT.memorySwSetting(sw, data, out len), 0, len);
            com.Write(GT.userSetupModeOut(out len), 0, len);
            if (com.IsOpen)
                com.Close();
        }

        private void buttonAbort_Click(object sender, EventArgs e)
        {
            // Abort only acts while checkBoxOnModule is checked; the button is then hidden and the
            // preview stopped.
            if (checkBoxOnModule.Checked)
            {
                buttonAbort.Visible = false;
                breakPreviewAsync();
            }
        }

        private void treeView1_Click(object sender, EventArgs e)
        {
            // Wrapping the update in BeginUpdate and EndUpdate stops the tree from redrawing while
            // treeViewUpdate changes it.
            treeView1.BeginUpdate();
            updatePreview();
            treeView1.EndUpdate();
        }

        /// <summary>
        /// Sets what editing the selected node allows, then forces the preview to be rebuilt.
        /// </summary>
        private void updatePreview()
        {
            TreeNode tn = treeView1.SelectedNode;
            if (tn != null)
            {
                // Design_Folder and its direct children allow no context menu, renaming or color
                // depth change; only the immediate parent's text is checked.
                if (tn.Text == "Design_Folder" || (tn.Level >= 1 && tn.Parent.Text == "Design_Folder"))
                {
                    treeView1.ContextMenuStrip.Enabled = false;
                    treeView1.LabelEdit = false;
                    groupBoxColorDepth.Enabled = false;
                }
                else
                {
                    treeView1.ContextMenuStrip.Enabled = true;
                    // Root nodes cannot be renamed, and only nodes with the Folder icon or icon 5
                    // enable the color depth group.
                    if (tn.Level == 0)
                        treeView1.LabelEdit = false;
                    else
                        treeView1.LabelEdit = true;
                    if (tn.ImageIndex == (int)FolderImage.Folder || tn.ImageIndex == 5)
                        groupBoxColorDepth.Enabled = true;
                    else
                        groupBoxColorDepth.Enabled = false;
                }
                Cursor.Current = Cursors.WaitCursor;
                // Clearing the up-to-date flag and setting treeChanged makes treeViewUpdate
                // rebuild the preview rather than reuse it.
                isPicBoxPreviewUpToDate = false;
                treeChanged = true;
                treeViewUpdate();



                Cursor.Current = Cursors.Default;
            }
            else
            {
                treeView1.ContextMenuStrip.Enabled = false;
                textBoxPreview.Visible = false;
                pictureBoxPreview.Visible = false;
            }
        }



        private void textBoxResolution_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Parses "width x height" into the selected folder's Folder tag and rewrites the box in
        /// normalized form; only nodes with the Folder icon or icon 5 are affected.
        /// </summary>
        private void updateResolution()
        {
            TreeNode tn = treeView1.SelectedNode;
            if (tn != null)
            {
                if (tn.ImageIndex == (int)FolderImage.Folder || tn.ImageIndex == 5)
                {
                    string resolutionText = textBoxResolution.Text.ToLower();
                    int x;
                    // The 'x' must come after at least one character: "320X240" is lowercased, x
                    // is found at 3, and the box becomes "320 x 240". "x240" or text without an
                    // 'x' resets to "0 x 0".
                    if ((x = resolutionText.IndexOf("x")) > 0)
                    {
                        int width, height;
                        if (Int32.TryParse(resolutionText.Substring(0, x).Trim(), out width) && Int32.TryParse(resolutionText.Substring(x + 1).Trim(), out height))
                        {
                            // A zero or negative side clears both: "-5 x 10" is stored and shown
                            // as 0 x 0. Text around 'x' that does not parse leaves the folder and
                            // the box unchanged.
                            if (width <= 0 || height <= 0)
                                width = height = 0;
                            ((Folder)tn.Tag).width = width;
                            ((Folder)tn.Tag).height = height;
                            textBoxResolution.Text = width.ToString() + " x " + height.ToString();
                        }

                    }
                    else
                    {
                        textBoxResolution.Text = "0 x 0";
                        ((Folder)tn.Tag).width = 0;
                        ((Folder)tn.Tag).height = 0;
                    }
                }
            }
        }
        private void textBoxResolution_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyChar 13 is Enter, so Enter or leaving the box commits the value.
            if (e.KeyChar == 13)
            {
                updateResolution();
            }
        }

        private void textBoxResolution_Leave(object sender, EventArgs e)
        {
            updateResolution();
        }


        private void textBoxFolderStartAdd_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                checkStartAddress();
            }
        }

        private void textBoxFolderStartAdd_Leave(object sender, EventArgs e)
        {
            checkStartAddress();
        }

        /// <summary>
        /// Opens the shared memory switch dialog. It is created once with the current language,
        /// model, port and baud rate, and later calls reuse that instance with its original
        /// settings.
        /// </summary>
        private void memorySwitchesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int bps;
            if (comboBoxBPS.Text == "")
            {
                bps = 38400;
            }
            else if (comboBoxBPS.Text == "Default")
            {
                bps = 38400;
            }
            else
            {
                if (!System.Int32.TryParse(comboBoxBPS.Text, out bps))
                {
                    bps = 38400;
                }
            }
            if (Form1.memorySwitchDialog == null)
                Form1.memorySwitchDialog = new memSw(japaneseToolStripMenuItem.Checked, comboBoxModel.Text.Trim(), comboBoxPort.Text, bps, true);
            // Retry means the dialog saved a file; each saved file is added under the node keyed
            // "tnMACRO", and the dialog reopens until it returns anything else.
            while (Form1.memorySwitchDialog.ShowDialog(japaneseToolStripMenuItem.Checked) == DialogResult.Retry)
            {


                string saveFileName = Form1.memorySwitchDialog.saveFileName;
                if (File.Exists(saveFileName))
                {
                    TreeNode treeNodeMacro = treeView1.Nodes.Find("tnMACRO", false)[0];
                    addNode(treeNodeMacro, new string[] { saveFileName });
                }
                else
                {
                    if (japaneseToolStripMenuItem.Checked)
                        MessageBox.Show("ファイルの保存に失敗しました。");
                    else
                        MessageBox.Show("Fail to same the file.");
                }
            }
        }

        private void importMapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The chosen path is stored in the form's saveFileName field before the folder
                // dialog opens.
                saveFileName = openFileDialog1.FileName;
                FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
                folderBrowserDialog1.Description = "Select Folder";
                folderBrowserDialog1.RootFolder = System.Environment.SpecialFolder.Desktop;
                // Opens the folder browser at the chosen file's directory when its first backslash
                // is past index 1. For example, "C:\maps\a.map" starts at "C:\maps".
                if (saveFileName.IndexOf("\\") > 1)
                    folderBrowserDialog1.SelectedPath = saveFileName.Substring(0, saveFileName.LastIndexOf("\\"));
                folderBrowserDialog1.ShowNewFolderButton = true;
                folderBrowserDialog1.ShowDialog(this);
            }
        }

        private void treeView1_MouseMove(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Maps the checked image format button and the dither box onto the selected folder's
        /// imageFormat. The updating flag skips this while the controls are being set from code.
        /// </summary>
        private void checkBoxDither_CheckedChanged(object sender, EventArgs e)
        {
            if (!updating)
            {
                // The preview is marked stale before the format changes, so the next tree update
                // shows the new format.
                isPicBoxPreviewUpToDate = false;
                treeChanged = true;
                if (treeView1.SelectedNode != null)
                {
                    if (treeView1.SelectedNode.ImageIndex == (int)FolderImage.Folder || treeView1.SelectedNode.ImageIndex == 5)
                    {
                        if (radioButton1b.Checked)
                        {
                            if (checkBoxDither.Checked)
                                ((Folder)treeView1.SelectedNode.Tag).imageFormat = JaltaNex.GTModule.imageFormat.MonochromeDither;
                            else
                                ((Folder)treeView1.SelectedNode.Tag).imageFormat = JaltaNex.GTModule.imageFormat.Monochrome;
                        }
                        else if (radioButton1Package.Checked)
                        {
                            if (checkBoxDither.Checked)
                                ((Folder)treeView1.SelectedNode.Tag).imageFormat = JaltaNex.GTModule.imageFormat.MonochromePackedDither;
                            else
                                ((Folder)treeView1.SelectedNode.Tag).imageFormat = JaltaNex.GTModule.imageFormat.MonochromePacked;
                        }
                        else if (radioButton6b.Checked)
                        {
                            if (checkBoxDither.Checked)
                                ((Folder)treeView1.SelectedNode.Tag).imageFormat = JaltaNex.GTModule.imageFormat.Color6bitDither;
                            else
                                ((Folder)treeView1.SelectedNode.Tag).imageFormat = JaltaNex.GTModule.imageFormat.Color6bit;
                        }
                        else if (radioButton12b.Checked)
                        {
                            if (checkBoxDither.Checked)
                                ((Folder)treeView1.SelectedNode.Tag).imageFormat = JaltaNex.GTModule.imageFormat.Color12BitDither;
                            else
                                ((Folder)treeView1.SelectedNode.Tag).imageFormat = JaltaNex.GTModule.imageFormat.Color12Bit;
                        }
                        else if (radioButton16b.Checked)
                        {
                            if (checkBoxDither.Checked)
                                ((Folder)treeView1.SelectedNode.Tag).imageFormat = JaltaNex.GTModule.imageFormat.Color16Dither;
                            else
                                ((Folder)treeView1.SelectedNode.Tag).imageFormat = JaltaNex.GTModule.imageFormat.Color16;
                        }
                        else if (radioButton16bf.Checked)
                        {
                            if (checkBoxDither.Checked)
                                ((Folder)treeView1.SelectedNode.Tag).imageFormat = JaltaNex.GTModule.imageFormat.Color16HSDither;
                            else
                                ((Folder)treeView1.SelectedNode.Tag).imageFormat = JaltaNex.GTModule.imageFormat.Color16HS;
                        }
                        else if (radioButton24b.Checked)
                        {
                            ((Folder)treeView1.SelectedNode.Tag).imageFormat = JaltaNex.GTModule.imageFormat.Color24;
                        }
                        else if (radioButtonBmp.Checked)
                        {
                            ((Folder)treeView1.SelectedNode.Tag).imageFormat = JaltaNex.GTModule.imageFormat.BMPFileFormat;
                        }
                        else if (radioButton24pkg.Checked)
                        {
                            ((Folder)treeView1.SelectedNode.Tag).imageFormat = JaltaNex.GTModule.imageFormat.Color24Packed;
                        }
                        else if (radioButton6pk.Checked)
                        {
                            if (checkBoxDither.Checked)
                                ((Folder)treeView1.SelectedNode.Tag).imageFormat = JaltaNex.GTModule.imageFormat.Color6bitPackedDither;
                            else
                                ((Folder)treeView1.SelectedNode.Tag).imageFormat = JaltaNex.GTModule.imageFormat.Color6bitPacked;
                        }
                        else if (radioButton12pkg.Checked)
                        {
                            if (checkBoxDither.Checked)
                                ((Folder)treeView1.SelectedNode.Tag).imageFormat = JaltaNex.GTModule.imageFormat.Color12bitPackedDither;
                            else
                                ((Folder)treeView1.SelectedNode.Tag).imageFormat = JaltaNex.GTModule.imageFormat.Color12bitPacked;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each activation reapplies the language from StartLanguage and restores the FROM2 address
        /// saved by FormPack_Deactivate.
        /// </summary>
        private void FormPack_Activated(object sender, EventArgs e)
        {
            if (StartLanguage == "Japanese")
            {
                japaneseToolStripMenuItem.Checked = true;
                englishToolStripMenuItem.Checked = false;
                changeLang_JPN();
            }
            else
            {
                japaneseToolStripMenuItem.Checked = false;
                englishToolStripMenuItem.Checked = true;
                changeLang_ENG();
            }
            textBoxAddressFROM2.Text = from2StartAddress;
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // components is the designer's container for the form's components and is disposed
            // only when managed resources are released.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
