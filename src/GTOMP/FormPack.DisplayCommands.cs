/*
 * Handles the form's image-format choices, tree editing, and serial transfers to a display. The
 * format radio buttons write their choice into the Folder object in the selected tree node's Tag,
 * and bmpConvert_archive scales a bitmap, lowers the requested format to what GT.NativeColorFormat
 * allows, and passes the raw pixels to colourConv. File transfers open their own port and send the
 * file in 102400-byte chunks. Single commands share the previewCom field, rebuilt from the port
 * and baud boxes whenever it is null or disposed. The handlers share the updating flag,
 * treeChanged, and saveFileName, which transfers borrow and then restore.
 */
using System;
using System.Management;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using JaltaNex;

namespace GTOMP
{
	public partial class FormPack : Form
	{
		//------------------------------------ImageConvert

		//入力：変換対象のbitmap格納変数
		private void bmpConvert_archive(ref Bitmap bmp, float ratio, int compensateMode, JaltaNex.GTModule.imageFormat format, out int XX, out int YY)
		{
			// compensateMode 0 scales only the width by ratio, 1 divides only the height by ratio,
			// and any other value keeps the size; both round up, e.g. a 100x60 image with ratio
			// 1.25 becomes 125x60 in mode 0 and 100x48 in mode 1.
			int newWidth;
			int newHeight;
			switch (compensateMode) {
				case 0: //横圧縮
					newWidth = (int)Math.Ceiling(bmp.Width * ratio);
					newHeight = bmp.Height;
					break;
				case 1: //縦圧縮
					newWidth = bmp.Width;
					newHeight = (int)Math.Ceiling((float)bmp.Height / ratio);
					break;
				default: //圧縮なしは１倍
					newWidth = bmp.Width;
					newHeight = bmp.Height;
					break;
			}
			// The caller gets the scaled size through XX and YY even though the scaled bitmap
			// itself is released before returning.
			XX = newWidth;
			YY = newHeight;
			// The scaled copy is made from bmp, and all later locking and conversion work on this
			// copy, not on bmp.
			Bitmap bmp2 = new Bitmap(bmp, newWidth, newHeight);
			// NativeFormat is resolved first, so the switch below compares concrete formats only.
			if (format == GTModule.imageFormat.NativeFormat) {
				format = GT.NativeColorFormat;
			}
			// The request is clamped by GT.NativeColorFormat: monochrome natives force plain or
			// dithered Monochrome whatever was asked, and colour natives lower any deeper request
			// (including packed ones and BMPFileFormat) to their own unpacked depth. Requests at
			// or below that depth, and every native not listed, pass unchanged.
			switch (GT.NativeColorFormat) {
				case GTModule.imageFormat.Monochrome:
					format = GTModule.imageFormat.Monochrome;
					break;
				case GTModule.imageFormat.MonochromePacked:
					format = GTModule.imageFormat.Monochrome;
					break;
				case GTModule.imageFormat.MonochromeDither:
					format = GTModule.imageFormat.MonochromeDither;
					break;
				case GTModule.imageFormat.MonochromePackedDither:
					format = GTModule.imageFormat.MonochromeDither;
					break;
				case GTModule.imageFormat.Color6bit:
				case GTModule.imageFormat.Color6bitPacked:
					// For example, a native Color6bitPacked with a Color24Packed request yields
					// Color6bit, while a Monochrome request is left as it is.
					if (format == GTModule.imageFormat.Color12Bit
						| format == GTModule.imageFormat.Color12bitPacked
						| format == GTModule.imageFormat.Color16
						| format == GTModule.imageFormat.Color16HS
						| format == GTModule.imageFormat.Color24
						| format == GTModule.imageFormat.Color24Packed
						| format == GTModule.imageFormat.BMPFileFormat) {
						format = GTModule.imageFormat.Color6bit;
					}
					break;
				case GTModule.imageFormat.Color12Bit:
				case GTModule.imageFormat.Color12bitPacked:
					if (format == GTModule.imageFormat.Color16
						| format == GTModule.imageFormat.Color16HS
						| format == GTModule.imageFormat.Color24
						| format == GTModule.imageFormat.Color24Packed
						| format == GTModule.imageFormat.BMPFileFormat) {
						format = GTModule.imageFormat.Color12Bit;
					}
					break;
				case GTModule.imageFormat.Color16:
				case GTModule.imageFormat.Color16HS:
					if (format == GTModule.imageFormat.Color24
						| format == GTModule.imageFormat.Color24Packed
						| format == GTModule.imageFormat.BMPFileFormat) {
						format = GTModule.imageFormat.Color16;
					}
					break;
			}
			// The whole scaled image is locked in its own pixel format, and the buffer is Stride
			// times height bytes, so any row padding is copied too.
			BitmapData bmpdata = bmp2.LockBits(new Rectangle(0, 0, bmp2.Width, bmp2.Height), ImageLockMode.ReadWrite, bmp2.PixelFormat);
			//ビットマップの画像データ分のメモリを確保

			byte[] pixels = new byte[bmpdata.Stride * bmp2.Height];
			System.Runtime.InteropServices.Marshal.Copy(bmpdata.Scan0, pixels, 0, pixels.Length);
			bmp2.UnlockBits(bmpdata);
			int iStride = bmpdata.Stride;
			// colourConv receives bmp2 by ref together with the bytes and stride taken from it.
			// bmp2, already unlocked, is released after it.
			colourConv(format, ref bmp2, XX, YY, iStride, ref pixels, "");
			bmp2.Dispose();
		}

		//[1ビット]
		void radioButton1b_CheckedChanged(object sender, EventArgs e)
		{
			// Handlers return at once while updating is set, so code that sets the controls
			// programmatically doesn't overwrite the stored format.
			if (updating) {
				return;
			}
			// Enabled is set before the Checked test, so this also runs when the button is being
			// unchecked.
			checkBoxDither.Enabled = true; //ディザの使用が有効なbmpファイル
			if (radioButton1b.Checked) {
				if (treeView1.SelectedNode != null) {
					// Monochrome picks its dither variant by name, while the colour buttons below
					// add the Dither value to a base format.
					if (checkBoxDither.Checked) {
						((Folder)treeView1.SelectedNode.Tag).imageFormat = GTModule.imageFormat.MonochromeDither;
					} else {
						((Folder)treeView1.SelectedNode.Tag).imageFormat = GTModule.imageFormat.Monochrome;
					}
				}
			}
		}

		//[6ビット]
		void radioButton6b_CheckedChanged(object sender, EventArgs e)
		{
			if (updating) {
				return;
			}
			checkBoxDither.Enabled = true; //ディザの使用が有効なbmpファイル
			if (radioButton6b.Checked) {
				// The dither variant is the base format's integer plus Dither's integer, so each
				// dithered colour format must sit at that fixed offset from its base in the enum.
				if (treeView1.SelectedNode != null) {
					((Folder)treeView1.SelectedNode.Tag).imageFormat = (GTModule.imageFormat)((int)GTModule.imageFormat.Color6bit + (checkBoxDither.Checked ? (int)GTModule.imageFormat.Dither : 0));
				}
			}
		}

		//[12ビット]
		void radioButton12b_CheckedChanged(object sender, EventArgs e)
		{
			if (updating) {
				return;
			}
			checkBoxDither.Enabled = true; //ディザの使用が有効なbmpファイル
			if (radioButton12b.Checked) {
				if (treeView1.SelectedNode != null) {
					((Folder)treeView1.SelectedNode.Tag).imageFormat = (GTModule.imageFormat)((int)GTModule.imageFormat.Color12Bit + (checkBoxDither.Checked ? (int)GTModule.imageFormat.Dither : 0));
				}
			}
		}
		//[24ビット]
		void radioButton24b_CheckedChanged(object sender, EventArgs e)
		{
			if (updating) {
				return;
			}
			// The dither box is disabled but its check state is kept, and Color24 is stored
			// whether or not it is checked.
			checkBoxDither.Enabled = false; //ディザの使用が有効なbmpファイル
			if (radioButton24b.Checked) {
				if (treeView1.SelectedNode != null) {
					((Folder)treeView1.SelectedNode.Tag).imageFormat = GTModule.imageFormat.Color24;
				}
			}
		}
		//[BMP]
		void radioButtonBmp_CheckedChanged(object sender, EventArgs e)
		{
			if (updating) {
				return;
			}
			// updating is raised while checkBoxDither is changed, so handlers that test the flag
			// do nothing meanwhile; the saved value is restored at the end.
			bool backup = updating;
			updating = true;
			if (radioButtonBmp.Checked) {
				if (treeView1.SelectedNode != null) {
					// The dither box is cleared before the format is computed, so the Dither
					// offset adds 0 and the stored value is BMPFileFormat.
					checkBoxDither.Checked = false;
					checkBoxDither.Enabled = false;
					((Folder)treeView1.SelectedNode.Tag).imageFormat = (GTModule.imageFormat)((int)GTModule.imageFormat.BMPFileFormat + (checkBoxDither.Checked ? (int)GTModule.imageFormat.Dither : 0));
				}
			} else {
				// When BMP is being unchecked, dithering is re-enabled only if a format in this
				// list is checked; the 24-bit buttons are not in it.
				checkBoxDither.Enabled = (radioButton1b.Checked || radioButton6b.Checked || radioButton12b.Checked || radioButton16b.Checked || radioButton16bf.Checked || radioButton1Package.Checked || radioButton6pk.Checked || radioButton12pkg.Checked);
			}
			updating = backup;
		}
		//[6ビット(Package)]
		void radioButton6pk_CheckedChanged(object sender, EventArgs e)
		{
			if (updating) {
				return;
			}
			checkBoxDither.Enabled = true; //ディザの使用が有効なbmpファイル
			if (radioButton6pk.Checked) {
				if (treeView1.SelectedNode != null) {
					((Folder)treeView1.SelectedNode.Tag).imageFormat = (GTModule.imageFormat)((int)GTModule.imageFormat.Color6bitPacked + (checkBoxDither.Checked ? (int)GTModule.imageFormat.Dither : 0));
				}
			}
		}
		//[12ビット(Package)]
		void radioButton12pkg_CheckedChanged(object sender, EventArgs e)
		{
			if (updating) {
				return;
			}
			checkBoxDither.Enabled = true; //ディザの使用が有効なbmpファイル
			if (radioButton12pkg.Checked) {
				if (treeView1.SelectedNode != null) {
					((Folder)treeView1.SelectedNode.Tag).imageFormat = (GTModule.imageFormat)((int)GTModule.imageFormat.Color12bitPacked + (checkBoxDither.Checked ? (int)GTModule.imageFormat.Dither : 0));
				}
			}
		}
		//[24ビット(Package)]
		void radioButton24pkg_CheckedChanged(object sender, EventArgs e)
		{
			if (updating) {
				return;
			}
			checkBoxDither.Enabled = false; //ディザの使用が有効なbmpファイル
			if (radioButton24pkg.Checked) {
				if (treeView1.SelectedNode != null) {
					((Folder)treeView1.SelectedNode.Tag).imageFormat = GTModule.imageFormat.Color24Packed;
				}
			}
		}
		//[8ビット(Package)]
		void radioButton1Package_CheckedChanged(object sender, EventArgs e)
		{
			if (updating) {
				return;
			}
			checkBoxDither.Enabled = true; //ディザの使用が有効なbmpファイル
			if (radioButton1Package.Checked) {
				if (treeView1.SelectedNode != null) {
					// This button stores the packed monochrome formats, choosing the dither
					// variant from the dither check box.
					if (checkBoxDither.Checked) {
						((Folder)treeView1.SelectedNode.Tag).imageFormat = GTModule.imageFormat.MonochromePackedDither;
					} else {
						((Folder)treeView1.SelectedNode.Tag).imageFormat = GTModule.imageFormat.MonochromePacked;
					}
				}
			}
		}

		//------------------------------------↑ImageConvert

		void comboBoxModel_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A new module object is built from the model text. Every later size and format check
			// reads GT, so it has to be replaced before showModelSettings runs.
			GT = new GTModule(comboBoxModel.Text);
			showModelSettings();
		}

		void buttonAspectAdj_Click(object sender, EventArgs e)
		{
			// The pitch boxes are filled from GT and the compensation choice is set to index 2
			// before the tree is rebuilt.
			textBoxPitchX.Text = GT.pixPitchX.ToString();
			textBoxPitchY.Text = GT.pixPitchY.ToString();
			comboBoxCompensate.SelectedIndex = 2;
			Cursor.Current = Cursors.WaitCursor;
			// Marking the preview stale and the tree changed makes treeViewUpdate recompute with
			// the new values under a wait cursor.
			isPicBoxPreviewUpToDate = false;
			treeChanged = true;
			treeViewUpdate();
			Cursor.Current = Cursors.Default;
		}

		void treeView1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete) {
				deleteNode();
			}
		}

		//選択中のノードを削除。Deleteキー、編集メニューの「Delete」からの呼出し。（ツリーにフォーカスがない状態でも削除できる仕様にしている）
		public void deleteNode()
		{
			// Nothing is deleted if nothing is selected, if the node is Design_Folder or its
			// direct child, or if it is a root-level node (Level 0). Otherwise deletion happens
			// only after OK in the confirmation box.
			TreeNode node = treeView1.SelectedNode;
			if (node != null) {
				if (node.Text == "Design_Folder") {
					return;
				}
				if (node.Level >= 1) {
					if (node.Parent.Text == "Design_Folder") {
						return;
					}
				}
				if (treeView1.SelectedNode != null) {
					if (treeView1.SelectedNode.Level <= 0) {
						return;
					}
					if (MessageBox.Show("Deleting " + treeView1.SelectedNode.Text + ". Are you sure?", "GT Packer", MessageBoxButtons.OKCancel) == DialogResult.OK) {
						// After removal the tree is flagged changed and the preview is redrawn
						// from the remaining nodes.
						treeView1.SelectedNode.Remove();
						treeChanged = true;
						Refresh();
						updatePreview();
					}
				}
			}
		}

		void deleteNodeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			deleteNode();
		}

		//オープンファイルマップをLCDに表示する
		//2Mbを超えるファイルの場合でも一連のデータとして送信することでチャンクパケットという仕組みを無視して送信する
		void buttonFile2Disp_Click(object sender, EventArgs e)
		{
			// The command port is closed first, so this transfer can open the same port with its
			// own connection.
			closeCommandCom();

			if (!comportTest()) {
				MessageBox.Show("Please select port.", "GT Packer", MessageBoxButtons.OK);
				return;
			}

			OpenFileDialog od = new OpenFileDialog();
			od.AddExtension = true;
			// Only the part of saveFileName after the last backslash is offered as the starting
			// file name.
			if (saveFileName != "") {
				od.FileName = saveFileName.Substring(saveFileName.LastIndexOf("\\") + 1);
			}
			if (od.ShowDialog() == DialogResult.OK) {
				// saveFileName also names the tree file (Save Tree, relative picture names), so it
				// is put back at the end.
				string treeFileName = saveFileName;
				saveFileName = od.FileName;

				// If the baud text is not an integer, 38400 is used; the same fallback appears in
				// every port-opening handler.
				string portName = QuaretiaUSBCOM.CommunicationPort.comPortNumber(comboBoxPort.Text);
				int bpsrate;
				if (!int.TryParse(comboBoxBPS.Text, out bpsrate)) {
					bpsrate = 38400;
				}

				QuaretiaUSBCOM.CommunicationPort com = new QuaretiaUSBCOM.CommunicationPort(portName, bpsrate, System.IO.Ports.Parity.None);
				com.Open();
				Stream reader = File.OpenRead(saveFileName);
				toolStripProgressBar1.Value = 0;
				Refresh();
				// The file is sent in 102400-byte chunks; a 250000-byte file goes out as 102400,
				// 102400 and 45600 bytes.
				byte[] buffer = new byte[102400];
				for (long ofs = 0; ofs < reader.Length; ofs += 102400) {
					int length = (int)(reader.Length - ofs);
					if (length > 102400) {
						length = 102400;
					}
					reader.Read(buffer, 0, length);
					com.Write(buffer, 0, length);
					// No progress is shown for the first chunk, and later ones show the share sent
					// before that chunk: 40 and then 81 for the 250000-byte example, clamped to
					// the bar's range and redrawn only when the value changes.
					if (ofs != 0) {
						if (toolStripProgressBar1.Value != (int)(ofs * 100 / reader.Length)) {
							int posCal = (int)(ofs * 100 / reader.Length);
							if (posCal < toolStripProgressBar1.Minimum) {
								posCal = toolStripProgressBar1.Minimum;
							}
							if (posCal > toolStripProgressBar1.Maximum) {
								posCal = toolStripProgressBar1.Maximum;
							}
							toolStripProgressBar1.Value = posCal;
							Refresh();
						}
					}
				}
				reader.Close();
				reader.Dispose();
				com.Close();
				com.Dispose();
				toolStripProgressBar1.Value = 0;
				Refresh();
				//LCD転送の際にBINファイルの同名TXTファイルを読み込んで表示する
				try {
					// The map text is read from the same path with its extension after the last
					// dot replaced by txt, e.g. a.bin becomes a.txt. If that file can't be opened,
					// the exception is swallowed before the box is cleared, so the old text stays.
					saveFileName = saveFileName.Substring(0, saveFileName.LastIndexOf(".") + 1) + "txt";
					StreamReader rs = new StreamReader(saveFileName, Encoding.UTF8);
					textBoxDebug.Text = "";
					textBoxDebug.Text = rs.ReadToEnd();
					rs.Close();
					saveFileName = saveFileName.Substring(0, saveFileName.LastIndexOf(".") + 1) + "bin";
				} catch {
				}
				// The tree file's name is restored whether or not the map text was found.
				saveFileName = treeFileName;

				messageComplete("", "");
			}
		}

		private void messageComplete(string addMessJ, string addMessE)
		{
			if (japaneseToolStripMenuItem.Checked) {
				MessageBox.Show("完了" + addMessJ);
			}
			else {
				MessageBox.Show("Completed." + addMessE);
			}
		}

		void addFolderToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (treeView1.SelectedNode != null) {
				TreeNode node = treeView1.SelectedNode;
				// If the selected node's image is not the folder image, 5 or 6, the new folder
				// goes under its parent, and nothing is added when that target has image 6.
				if (!(node.ImageIndex == (int)FolderImage.Folder | node.ImageIndex == 5 | node.ImageIndex == 6)) {
					node = node.Parent;
				}
				if (node.ImageIndex == 6) {
					return; //ビットマップは制御できない
				}
				TreeNode n = new TreeNode("Folder");
				n.Name = "Folder";
				n.Text = "Folder";
				// The new folder copies the image format of the folder it is added to.
				n.Tag = new Folder(((Folder)node.Tag).imageFormat);
				n.ImageIndex = (int)FolderImage.Folder;
				node.Nodes.Add(n);
				treeChanged = true;
			}
		}

		//コマンドコードを送信
		void textBoxDebug_DoubleClick(object sender, EventArgs e)
		{
			sendCommandCodeFromMap();
		}

		/// <summary>
		/// マップファイル上の16進数で指定された文字列を送信する
		/// </summary>
		private void sendCommandCodeFromMap()
		{
			// Any preview work and the command port are stopped before previewCom is opened for
			// this line.
			breakPreviewAsync();
			closeCommandCom();

			int start;
			int end;
			int selectpoint = textBoxDebug.SelectionStart;
			string str = textBoxDebug.Text;
			byte[] buffer = new byte[1];
			if (!comportTest()) {
				MessageBox.Show("Please select port.", "GT Packer", MessageBoxButtons.OK);
				return;
			}
			// Only text after the last line end before the caret is searched. On the first line
			// there is no line end, ev_pos is -1, and nothing is sent.
			int ev_pos = str.Substring(0, selectpoint).LastIndexOf("\n");
			if (ev_pos >= 0) {
				if (previewCom == null || previewCom.disposed || previewCom.disposing) {
					string portName = QuaretiaUSBCOM.CommunicationPort.comPortNumber(comboBoxPort.Text);
					int bpsrate;
					if (!int.TryParse(comboBoxBPS.Text, out bpsrate)) {
						bpsrate = 38400;
					}
					previewCom = new QuaretiaUSBCOM.CommunicationPort(portName, bpsrate, System.IO.Ports.Parity.None);
				}
				// The port is opened for each line and closed and disposed when done, unlike the
				// commander, which leaves it open.
				previewCom.Open();
				if (!previewCom.IsOpen) {
					comboBoxPort.Text = "";
					MessageBox.Show("Fail to open communication port.");
					toolStripStatusLabelDisplayStatus.Text = "Display connection fail.";
					previewCom.Dispose();
					return;
				}
				// IndexOf gives -1 when there is no "[", so pos becomes ev_pos - 1, which is less
				// than ev_pos. A "[" found after another line end belongs to a later line. Either
				// way there is no bracket on this line.
				int pos = str.Substring(ev_pos).IndexOf("[") + ev_pos;
				start = pos;
				if (pos < ev_pos || str.Substring(ev_pos + 1, pos - ev_pos).Contains("\n")) {
					previewCom.Close();
					previewCom.Dispose();
					return;
				}
				// From the character after the bracket, each byte is two hex digits followed by
				// two characters that are skipped, so the closing bracket must fall where the next
				// pair would start. For [1B, 40, ], 1B is read at offset 1, 40 at offset 5, and
				// the bracket is found at offset 9.
				pos++;
				while (str.Substring(pos, 1) != "]") {
					buffer[0] = Byte.Parse(str.Substring(pos, 2), NumberStyles.HexNumber);
					previewCom.Write(buffer, 0, 1);
					pos += 4;
				}
				previewCom.Close();
				previewCom.Dispose();
				end = pos;
				// The sent span from the opening to the closing bracket is selected, so in the
				// example 10 characters are highlighted.
				textBoxDebug.SelectionStart = start;
				textBoxDebug.SelectionLength = end - start + 1;
			}
		}

		private void sendCommandCodeFromCommander()
		{
			// Sends the commander text as bytes: quoted text as UTF-8, lines starting with ', //
			// or * skipped, punctuation and whitespace ignored, and everything else read as
			// two-digit hex bytes with an optional 0x prefix.
			string str = txtCmd.Text;
			byte[] buffer = new byte[1];
			if (!comportTest()) {
				MessageBox.Show("Please select port.", "GT Packer", MessageBoxButtons.OK);
				return;
			}
			int point = 0;
			if (str.Length > 0) {
				// The appended CRLF means a comment or quote on the last line still ends at a line
				// break, and the loop stops once only those two characters remain.
				str = str + "\r\n";
				if (previewCom == null || previewCom.disposed || previewCom.disposing) {
					string portName = QuaretiaUSBCOM.CommunicationPort.comPortNumber(comboBoxPort.Text);
					int bpsrate;
					if (!int.TryParse(comboBoxBPS.Text, out bpsrate)) {
						bpsrate = 38400;
					}
					previewCom = new QuaretiaUSBCOM.CommunicationPort(portName, bpsrate, System.IO.Ports.Parity.None);
				}
				// An open previewCom is reused, and it is left open after sending.
				if (!previewCom.IsOpen) {
					previewCom.Open();
					if (!previewCom.IsOpen) {
						comboBoxPort.Text = "";
						MessageBox.Show("Fail to open communication port.");
						toolStripStatusLabelDisplayStatus.Text = "Display connection fail.";
						previewCom.Dispose();
						return;
					}
				}
				try {
					while (point < str.Length - 2) {
						if (str.Substring(point, 1) == "\"") {
							point++;
							string tmpStr = "";
							// Quoted text runs to the next quote or line end, and the closing
							// character is skipped without being sent.
							while (point < str.Length && str.Substring(point, 1) != "\"" && str.Substring(point, 1) != "\r" && str.Substring(point, 1) != "\n") {
								tmpStr = tmpStr + str.Substring(point, 1);
								point++;
							}
							point++;
							byte[] b = System.Text.Encoding.UTF8.GetBytes(tmpStr);
							previewCom.Write(b, 0, b.Length);
						} else if (str.Substring(point, 1) == "'" || str.Substring(point, 2) == "//" || str.Substring(point, 1) == "*") {
							while (str.Substring(point, 1) != "\n" && point < str.Length - 2) {
								point++;
							}
							point = point + 1;
						} else if (str.Substring(point, 1) == " " || str.Substring(point, 1) == "\t" || str.Substring(point, 1) == ";" || str.Substring(point, 1) == "(" || str.Substring(point, 1) == ")" || str.Substring(point, 1) == "{" || str.Substring(point, 1) == "}" || str.Substring(point, 1) == "[" || str.Substring(point, 1) == "]" || str.Substring(point, 1) == ",") {
							point++;
						} else if (str.Substring(point, 1) == "\r" || str.Substring(point, 1) == "\n") {
							point++;
						} else {
							if (str.Substring(point).StartsWith("0x") || str.Substring(point).StartsWith("0X")) {
								point = point + 2;
							}
							// After the two hex digits, one more character is skipped unchecked,
							// so bytes need a single separator. For 0x1B 40, 1B is read at offset
							// 2 and 40 at offset 5.
							buffer[0] = Byte.Parse(str.Substring(point, 2), NumberStyles.HexNumber);
							previewCom.Write(buffer, 0, 1);
							point += 3;
						}
					}
				} catch {
					// Any parse or range failure stops sending, and bytes already written stay
					// sent. The character where parsing stopped is selected so it can be found.
					if (point >= 0 && point < str.Length - 1) {
						txtCmd.SelectionStart = point;
						txtCmd.SelectionLength = 1;
					}
					MessageBox.Show("Error found.");
				}
			}
		}

		void buttonOpenMapFile_Click(object sender, EventArgs e)
		{
			OpenFileDialog od = new OpenFileDialog();
			od.AddExtension = true;
			if (saveFileName != "") {
				// The dialog starts from the tree file's name with its extension changed to txt.
				od.FileName = saveFileName.Substring(0, saveFileName.LastIndexOf(".") + 1) + "txt";
			}
			if (od.ShowDialog() == DialogResult.OK) {
				// The map is read under saveFileName, and the tree file's name is put back after.
				string treeFileName = saveFileName;
				saveFileName = od.FileName;
				StreamReader rs = new StreamReader(saveFileName, Encoding.UTF8);
				textBoxDebug.Text = "";
				textBoxDebug.Text = rs.ReadToEnd();
				rs.Close();
				saveFileName = treeFileName;
			}
		}

		//ディスプレイの初期化
		void buttonClearScreen_Click(object sender, EventArgs e)
		{
			enableCommandButtons(false);
			breakPreviewAsync();
			// The status text length gates the command: below 25 characters checkCommport runs
			// first, and above 25 the command is sent. The 24-character failure text therefore
			// makes the next click check the port again, and text of exactly 25 characters does
			// neither.
			if (toolStripStatusLabelDisplayStatus.Text.Length < 25) {
				checkCommport(true);
			}
			if (toolStripStatusLabelDisplayStatus.Text.Length > 25) {
				if (previewCom == null || previewCom.disposed || previewCom.disposing) {
					string portName = QuaretiaUSBCOM.CommunicationPort.comPortNumber(comboBoxPort.Text);
					int bpsrate;
					if (!int.TryParse(comboBoxBPS.Text, out bpsrate)) {
						bpsrate = 38400;
					}
					previewCom = new QuaretiaUSBCOM.CommunicationPort(portName, bpsrate, System.IO.Ports.Parity.None);
				}
				if (!previewCom.IsOpen) {
					previewCom.Open();
					if (!previewCom.IsOpen) {
						comboBoxPort.Text = "";
						MessageBox.Show("Fail to open communication port.");
						toolStripStatusLabelDisplayStatus.Text = "Display connection fail.";
						previewCom.Dispose();
						enableCommandButtons(true);
						return;
					}
				}
				int length;
				byte[] data = GT.ClearScreen(out length);
				// Only the first length bytes of the returned array are written.
				previewCom.Write(data, 0, length);
			}
			enableCommandButtons(true);
		}

		/// <summary>
		/// カーソル移動
		/// </summary>
		private void buttonMoveCursor_Click(object sender, EventArgs e)
		{
			int x;
			int y;
			// Coordinates are validated before the buttons are disabled; a value equal to GT.X or
			// GT.Y is accepted because only larger values are rejected.
			if (!addressValidate(textBoxCursorX.Text, out x)) {
				MessageBox.Show("Invalid X location.", "GT Packer", MessageBoxButtons.OK, MessageBoxIcon.Error);
				enableCommandButtons(true);
				return;
			}
			if (x > GT.X) {
				MessageBox.Show("X is too large.", "GT Packer", MessageBoxButtons.OK, MessageBoxIcon.Error);
				enableCommandButtons(true);
				return;
			}
			if (!addressValidate(textBoxCursorY.Text, out y)) {
				MessageBox.Show("Invalid Y location.", "GT Packer", MessageBoxButtons.OK, MessageBoxIcon.Error);
				enableCommandButtons(true);
				return;
			}
			if (y > GT.Y) {
				MessageBox.Show("Y is too large.", "GT Packer", MessageBoxButtons.OK, MessageBoxIcon.Error);
				enableCommandButtons(true);
				return;
			}
			enableCommandButtons(false);
			breakPreviewAsync();
			if (toolStripStatusLabelDisplayStatus.Text.Length < 25) {
				checkCommport(true);
			}
			if (toolStripStatusLabelDisplayStatus.Text.Length > 25) {
				if (previewCom == null || previewCom.disposed || previewCom.disposing) {
					string portName = QuaretiaUSBCOM.CommunicationPort.comPortNumber(comboBoxPort.Text);
					int bpsrate;
					if (!int.TryParse(comboBoxBPS.Text, out bpsrate)) {
						bpsrate = 38400;
					}
					previewCom = new QuaretiaUSBCOM.CommunicationPort(portName, bpsrate, System.IO.Ports.Parity.None);
				}
				if (!previewCom.IsOpen) {
					previewCom.Open();
					if (!previewCom.IsOpen) {
						comboBoxPort.Text = "";
						MessageBox.Show("Fail to open communication port.");
						toolStripStatusLabelDisplayStatus.Text = "Display connection fail.";
						previewCom.Dispose();
						enableCommandButtons(true);
						return;
					}
				}
				byte[] data;
				int length;
				data = GT.cursorSet(x, y, out length);
				previewCom.Write(data, 0, length);
			}
			enableCommandButtons(true);
		}

		//ディスプレイに転送する。
		void buttonWriteDisplay_Click(object sender, EventArgs e)
		{
			closeCommandCom();
			// saveFileName is captured before compile and written back on the compile-failure path
			// and at the end.
			string treeFileName = saveFileName;
			enableFileButtons(false);
			if (!comportTest()) {
				MessageBox.Show("Please select port.", "GT Packer", MessageBoxButtons.OK);
				enableFileButtons(true);
				return;
			}
			// The tree-changed flag is copied to Form1 before compile runs.
			Form1.treeChanged = treeChanged;
			// compile(true, true, false) has to succeed before TempSaveFileName is read and sent
			// below.
			if (!compile(true, true, false)) { //タイトル行は表示しない、Mapファイル同時生成、マップ生成＝輝度スケール調整等は行わない
				MessageBox.Show("Fail to convert file to memory image.", "GT Packer", MessageBoxButtons.OK, MessageBoxIcon.Error);
				saveFileName = treeFileName;
				enableFileButtons(true);
				return;
			}

			string portName = QuaretiaUSBCOM.CommunicationPort.comPortNumber(comboBoxPort.Text);
			int bpsrate;
			if (!int.TryParse(comboBoxBPS.Text, out bpsrate)) {
				bpsrate = 38400;
			}
			QuaretiaUSBCOM.CommunicationPort com = new QuaretiaUSBCOM.CommunicationPort(portName, bpsrate, System.IO.Ports.Parity.None);
			try {
				com.Open();
			} catch {
				MessageBox.Show("Fail to open comport.");
				enableFileButtons(true);
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			Stream reader = File.OpenRead(TempSaveFileName);
			toolStripProgressBar1.Value = 0; //プログレスバー初期化
			Refresh();
			byte[] buffer = new byte[102400];
			// This uses the same chunking and progress steps as the file-to-display handler,
			// reading the compiled temporary file.
			for (long ofs = 0; ofs < reader.Length; ofs += 102400) {
				int length = (int)(reader.Length - ofs);
				if (length > 102400) {
					length = 102400;
				}
				reader.Read(buffer, 0, length);
				com.Write(buffer, 0, length);
				if (ofs != 0) {
					int posCal;
					if (toolStripProgressBar1.Value != (posCal = (int)(ofs * 100 / reader.Length))) {
						if (posCal < toolStripProgressBar1.Minimum) {
							posCal = toolStripProgressBar1.Minimum;
						}
						if (posCal > toolStripProgressBar1.Maximum) {
							posCal = toolStripProgressBar1.Maximum;
						}
						toolStripProgressBar1.Value = posCal;
						Refresh();
					}
				}
			}
			reader.Close();
			reader.Dispose();
			com.Close();
			com.Dispose();
			toolStripProgressBar1.Value = 0; //プログレスバー初期化
			enableFileButtons(true);
			Cursor.Current = Cursors.Default;
			saveFileName = treeFileName;
		}

		private void enableFileButtons(bool enable)
		{
			// These four transfer buttons are switched together, so no second file transfer can be
			// started from them while one runs.
			buttonMap.Enabled = enable;
			buttonWriteDisplay.Enabled = enable;
			buttonFile2Disp.Enabled = enable;
			buttonOpenMapFile.Enabled = enable;
		}

		void textBoxDebug_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter) {
				sendCommandCodeFromMap();
			}
		}

		void createTestPatternToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Four 256x256 gradients are drawn into one bitmap, with j as x and i as y, and every
			// pass overwrites every pixel before saving to the desktop.
			Bitmap bmp = new Bitmap(256, 256);
			for (int j = 0; j < 256; j++) {
				for (int i = 0; i < 256; i++) {
					bmp.SetPixel(j, i, Color.FromArgb(255, j, i, 0));
				}
			}
			bmp.Save(System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + Path.DirectorySeparatorChar + "testRG.bmp", System.Drawing.Imaging.ImageFormat.Bmp);
			for (int j = 0; j < 256; j++) {
				for (int i = 0; i < 256; i++) {
					bmp.SetPixel(j, i, Color.FromArgb(255, 0, j, i));
				}
			}
			bmp.Save(System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + Path.DirectorySeparatorChar + "testGB.bmp", System.Drawing.Imaging.ImageFormat.Bmp);
			for (int j = 0; j < 256; j++) {
				for (int i = 0; i < 256; i++) {
					bmp.SetPixel(j, i, Color.FromArgb(255, j, 0, i));
				}
			}
			bmp.Save(System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + Path.DirectorySeparatorChar + "testRB.bmp", System.Drawing.Imaging.ImageFormat.Bmp);
			for (int j = 0; j < 256; j++) {
				for (int i = 0; i < 256; i++) {
					// Red rises with the smaller coordinate while green and blue start halfway
					// down and across; pixel (200,100) gets red 200, green 0 and blue 144.
					bmp.SetPixel(j, i, Color.FromArgb(255, Math.Min(255, Math.Min(j, i) * 2), Math.Max(0, i * 2 - 256), Math.Max(j * 2 - 256, 0)));
				}
			}
			bmp.Save(System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + Path.DirectorySeparatorChar + "testRGB.bmp", System.Drawing.Imaging.ImageFormat.Bmp);
			bmp.Dispose();
			// The message language here follows the English menu item, while messageComplete
			// follows the Japanese one.
			if (englishToolStripMenuItem.Checked) {
				MessageBox.Show("Sample image files are ready for you on your desktop.", "GT Packer", MessageBoxButtons.OK);
			} else {
				MessageBox.Show("サンプル画像をデスクトップに作成しました。", "GT Packer", MessageBoxButtons.OK);
			}
		}

		private void slidshowByMapToolStripMenuItem_Click(object sender, EventArgs e)
		{
			breakPreviewAsync();
			if (!comportTest()) {
				MessageBox.Show("Please select port.", "GT Packer", MessageBoxButtons.OK);
				return;
			}

			enableCommandButtons(false);
			if (toolStripStatusLabelDisplayStatus.Text.Length < 25) {
				checkCommport(true);
			}
			if (toolStripStatusLabelDisplayStatus.Text.Length > 25) {
				if (previewCom == null || previewCom.disposed || previewCom.disposing) {
					string portName = QuaretiaUSBCOM.CommunicationPort.comPortNumber(comboBoxPort.Text);
					int bpsrate;
					if (!int.TryParse(comboBoxBPS.Text, out bpsrate)) {
						bpsrate = 38400;
					}
					previewCom = new QuaretiaUSBCOM.CommunicationPort(portName, bpsrate, System.IO.Ports.Parity.None);
				}
				if (!previewCom.IsOpen) {
					previewCom.Open();
					if (!previewCom.IsOpen) {
						comboBoxPort.Text = "";
						MessageBox.Show("Fail to open communication port.");
						toolStripStatusLabelDisplayStatus.Text = "Display connection fail.";
						previewCom.Dispose();
						enableCommandButtons(true);
						return;
					}
				}
				byte[] data;
				int length;
				// The display cursor is set to 0,0 before the timer starts.
				data = GT.cursorSet(0, 0, out length);
				previewCom.Write(data, 0, length);
			}
			enableCommandButtons(true);
			// The timer is enabled before ShowDialog, so its ticks run at 1500 ms intervals while
			// the modal form is open.
			timerSlidshow.Interval = 1500;
			timerSlidshow.Enabled = true;
			if (japaneseToolStripMenuItem.Checked) {
				formshow.button1.Text = "終了";
			} else {
				formshow.button1.Text = "Abort";
			}
			formshow.ShowDialog();
		}

		private void formshow_FormClosed(object sender, EventArgs e)
		{
			// Closing the slideshow form stops the timer, so no ticks run after the dialog ends.
			timerSlidshow.Enabled = false;
		}
	}
}
