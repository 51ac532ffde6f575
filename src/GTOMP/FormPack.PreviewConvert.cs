/*
 * Builds the preview panel for the node selected in the tree and can push a converted image to a
 * module over a serial port. treeViewUpdate picks what to show from the node's image index: a
 * folder's settings, an image preview, or a document as text or hex. For images,
 * convertAndSendPreview rotates the bitmap, rescales it for pixel pitch and reduces its colour
 * depth through bmpConvertFast, then pads or darkens it to the module size with bmpTrimFrame. When
 * the on-module box is checked, the result is also written strip by strip to the static previewCom
 * port, which closeCommandCom shuts down. The updating flag is held around control changes, and
 * imageFormatEnable restores the caller's value of it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using JaltaNex;
using QuaretiaUSBCOM;

namespace GTOMP
{
	public partial class FormPack : Form
	{
		/// <summary>
		/// Accepts only a 1024-byte block. The block is decoded in place, and the CRC-16 run over
		/// all 1024 bytes, stored check bytes included, must end at 0. Bytes 0, 1 and 22 must also
		/// hold fixed values. On success nameRev is 19 ASCII characters: bytes 2–16 followed by
		/// bytes 18–21, so byte 17 is skipped. On any failure it stays "".
		/// </summary>
		private bool isTPSetting(byte[] bb, out string nameRev)
		{
			nameRev = "";
			if (bb.Length != 1024)
			{
				return false;
			}
			decript(ref bb);
			ushort crc = 0;
			for (int i = 0; i < 1024; i++)
			{
				crc = update_crc_16(crc, bb[i]);
			}
			if (crc != 0)
			{
				return false;
			}
			if (bb[0] != 84 || bb[1] != 80 || bb[22] != 65)
			{
				return false;
			}
			byte[] nameBytes = new byte[19];
			Array.Copy(bb, 2, nameBytes, 0, 15);
			Array.Copy(bb, 18, nameBytes, 15, 4);
			nameRev = Encoding.ASCII.GetString(nameBytes);
			return true;
		}

		/// <summary>
		/// Hides the readout UI and stops its timer first. The shared port is disposed only if it
		/// is not already disposed or disposing, and the method then waits in a loop until the port
		/// reports disposed.
		/// </summary>
		private void closeCommandCom()
		{
			this.timerReadout.Enabled = false;
			this.groupBoxReadOut.Visible = false;
			this.splitter4.Visible = false;
			if (FormPack.previewCom != null && !FormPack.previewCom.disposed && !FormPack.previewCom.disposing)
			{
				FormPack.previewCom.Dispose();
			}
			while (FormPack.previewCom != null && !FormPack.previewCom.disposed)
			{
				;
			}
		}

		/// <summary>
		/// The updating flag stays set while controls change and is cleared at the end. The folder
		/// branch also drops it to false right after setting the dither box.
		/// </summary>
		private void treeViewUpdate()
		{
			this.updating = true;
			Cursor.Current = Cursors.Default;
			if (this.checkBoxOnModule.Checked)
			{
				this.closeCommandCom();
			}
			if (this.treeView1.SelectedNode != null)
			{
				int imageIndex = this.treeView1.SelectedNode.ImageIndex;
				switch (imageIndex)
				{
					case (int)FolderImage.Folder:
					// Design_Folder turns off the format controls but leaves the start address
					// editable. Other folders enable them all.
					case 5:
						if ((this.treeView1.SelectedNode.Text == "Design_Folder"))
						{
							this.imageFormatEnable(false);
							this.textBoxFolderStartAdd.Enabled = true;
							this.labelStartAdd.Enabled = true;
						}
						else
						{
							this.imageFormatEnable(true);
						}
						this.textBoxImageInfo.Text = "";
						try
						{
							// Checks the radio button mapped to the folder's format. A missing
							// dictionary key or a Tag that is not a Folder lands in the catch and
							// blanks the start address.
							this.imageFormatDic[((Folder)this.treeView1.SelectedNode.Tag).imageFormat].Checked = true;
							this.updating = true;
							this.checkBoxDither.Checked = ((((Folder)this.treeView1.SelectedNode.Tag).imageFormat & GTModule.imageFormat.Dither) == GTModule.imageFormat.Dither);
							this.updating = false;
							// A negative start address means none is set and shows as blank.
							// Otherwise it is shown in hex with an "h" suffix, so 4096 becomes
							// "1000h".
							if (((Folder)this.treeView1.SelectedNode.Tag).startAddress >= 0)
							{
								this.textBoxFolderStartAdd.Text = ((Folder)this.treeView1.SelectedNode.Tag).startAddress.ToString("X") + "h";
							}
							else
							{
								this.textBoxFolderStartAdd.Text = "";
							}
						}
						catch
						{
							this.textBoxFolderStartAdd.Text = "";
						}
						this.pictureBoxPreview.Visible = false;
						this.textBoxPreview.Visible = false;
						this.textBoxResolution.Text = ((Folder)this.treeView1.SelectedNode.Tag).width.ToString() + " x " + ((Folder)this.treeView1.SelectedNode.Tag).height.ToString();
						FormPack.isPicBoxPreviewUpToDate = true;
						break;
					case (int)FolderImage.Image:
						// The image buffer grows to the module's capacity and never shrinks. The
						// read address restarts at 0 before the preview runs.
						if (this.memoryImage.Length < this.GT.Capacity_FROM2)
						{
							this.memoryImage = new byte[this.GT.Capacity_FROM2];
						}
						this.memoryAddress = 0;
						this.imageFormatEnable(false);
						this.setResolution();
						this.previewPictureAsync();
						break;
					case (int)FolderImage.Document:
						this.textBoxImageInfo.Text = "";
						this.imageFormatEnable(false);
						// Checking and then unchecking leaves the native format button unchecked.
						this.radioButtonFormatNative.Checked = true;
						this.radioButtonFormatNative.Checked = false;
						this.textBoxPreview.Text = "";
						// Extension tests are case-insensitive suffix checks on the node name. The
						// "c" test matches any name whose last character is c.
						if (this.treeView1.SelectedNode.Name.Trim().ToLower().EndsWith("dat") || this.treeView1.SelectedNode.Name.Trim().ToLower().EndsWith("txt") || this.treeView1.SelectedNode.Name.Trim().ToLower().EndsWith("hex") || this.treeView1.SelectedNode.Name.Trim().ToLower().EndsWith("c") || this.treeView1.SelectedNode.Name.Trim().ToLower().EndsWith("cpp"))
						{
							string path;
							// A name with one leading backslash, not two, is taken as relative to
							// the package file's folder. For example, "D:\proj\a.pkg" with
							// "\img\x.txt" gives "D:\proj\img\x.txt". Any other name is used as
							// given.
							if (!this.treeView1.SelectedNode.Name.StartsWith("\\\\") && this.treeView1.SelectedNode.Name.StartsWith("\\"))
							{
								path = Path.GetDirectoryName(this.saveFileName) + this.treeView1.SelectedNode.Name;
							}
							else
							{
								path = this.treeView1.SelectedNode.Name;
							}
							if (File.Exists(path))
							{
								// Text documents are decoded as Shift_JIS.
								StreamReader streamReader = new StreamReader(path, Encoding.GetEncoding("Shift_JIS"));
								this.textBoxPreview.Text = streamReader.ReadToEnd();
								streamReader.Close();
							}
						}
						else if (this.treeView1.SelectedNode.Name.Trim().ToLower().EndsWith("bin"))
						{
							string binPath;
							if (!this.treeView1.SelectedNode.Name.StartsWith("\\\\") && this.treeView1.SelectedNode.Name.StartsWith("\\"))
							{
								binPath = Path.GetDirectoryName(this.saveFileName) + this.treeView1.SelectedNode.Name;
							}
							else
							{
								binPath = this.treeView1.SelectedNode.Name;
							}
							if (File.Exists(binPath))
							{
								byte[] fileBytes = File.ReadAllBytes(binPath);
								System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
								// Produces a hex dump with each byte written as "1Fh ". A line
								// break follows every 16th byte, so 20 bytes give one full line
								// and a second line of 4 bytes with no trailing break.
								for (int i = 0; i < fileBytes.Length; i++)
								{
									stringBuilder.Append(fileBytes[i].ToString("X2")).Append("h ");
									if (i % 16 == 15)
									{
										stringBuilder.Append("\r\n");
									}
								}
								this.textBoxPreview.Text = stringBuilder.ToString();
								this.textBoxPreview.SelectionStart = 0;
							}
							else
							{
								MessageBox.Show(this.treeView1.SelectedNode.Name + " does not exist.");
							}
						}
						this.pictureBoxPreview.Visible = false;
						this.textBoxPreview.Visible = true;
						FormPack.isPicBoxPreviewUpToDate = true;
						break;
					default:
						this.textBoxImageInfo.Text = "";
						this.imageFormatEnable(false);
						this.radioButtonFormatNative.Checked = true;
						this.radioButtonFormatNative.Checked = false;
						this.pictureBoxPreview.Visible = false;
						this.textBoxPreview.Visible = false;
						FormPack.isPicBoxPreviewUpToDate = true;
						break;
				}
			}
			this.updating = false;
		}

		/// <summary>
		/// Under Design_Folder the selected node's own Folder tag holds the size. Otherwise the
		/// size comes from the parent folder. Either way, imageSize and the resolution box are set
		/// from it.
		/// </summary>
		private void setResolution()
		{
			TreeNode parent = this.treeView1.SelectedNode.Parent;
			if ((parent.Text == "Design_Folder"))
			{
				TreeNode selectedNode = this.treeView1.SelectedNode;
				Folder folder = (Folder)selectedNode.Tag;
				this.textBoxResolution.Text = folder.width.ToString() + " x " + folder.height.ToString();
				this.imageSize.Width = folder.width;
				this.imageSize.Height = folder.height;
			}
			else
			{
				Folder parentFolder = (Folder)parent.Tag;
				this.textBoxResolution.Text = parentFolder.width.ToString() + " x " + parentFolder.height.ToString();
				this.imageSize.Width = parentFolder.width;
				this.imageSize.Height = parentFolder.height;
			}
		}

		/// <summary>
		/// The wait cursor is shown while the command controls are disabled.
		/// </summary>
		private void enableCommandButtons(bool enable)
		{
			this.buttonClearScreen.Enabled = enable;
			this.buttonMoveCursor.Enabled = enable;
			this.textBoxDebug.Enabled = enable;
			this.btnCmdSend.Enabled = enable;
			this.buttonPortRefresh.Enabled = enable;
			if (enable)
			{
				this.Cursor = Cursors.Default;
				return;
			}
			this.Cursor = Cursors.WaitCursor;
		}

		/// <summary>
		/// Returns the converted bitmap and stores the size report in previewText. It returns null,
		/// leaving previewText unchanged, when on-module preview is on and no port is chosen.
		/// </summary>
		private Bitmap convertAndSendPreview(Bitmap bmp, GTModule.imageFormat format, string comboBoxPortText)
		{
			string info = "";
			RotateFlipType rotateFlipType = RotateFlipType.RotateNoneFlipNone;
			foreach (PropertyItem propertyItem in bmp.PropertyItems)
			{
				// Property 274's first byte picks the rotation: 3 gives 180°, 6 gives 90° and 8
				// gives 270°. Value 7 and any other value keep whatever rotation was already
				// chosen.
				if (propertyItem.Id == 274)
				{
					byte orientation = propertyItem.Value[0];
					switch (orientation)
					{
						case 3:
							{
								rotateFlipType = RotateFlipType.Rotate180FlipNone;
								continue;
							}
						case 6:
							{
								rotateFlipType = RotateFlipType.Rotate90FlipNone;
								continue;
							}
						case 7:
							{
								continue;
							}
						case 8:
							{
								rotateFlipType = RotateFlipType.Rotate270FlipNone;
								continue;
							}
					}
				}
			}
			bmp.RotateFlip(rotateFlipType);
			info = info + "Original Image Size\r\n" + bmp.Width.ToString() + " x " + bmp.Height.ToString() + "\r\n\r\n";
			int convertedWidth;
			int convertedHeight;
			// The ratio is pitch Y over pitch X. With 0.3 and 0.2 the ratio is 1.5, so mode 0
			// widens 100 px to 150 and mode 1 shrinks a 100 px height to ceil(66.7) = 67.
			// Unparsable pitch text throws here.
			this.bmpConvertFast(ref bmp, float.Parse(this.textBoxPitchY.Text) / float.Parse(this.textBoxPitchX.Text), this.comboBoxCompensate.SelectedIndex, format, out convertedWidth, out convertedHeight);
			if (this.japaneseToolStripMenuItem.Checked)
			{
				info += "　　↓\r\n";
			}
			info = info + "Compensated Size\r\n" + bmp.Width.ToString() + " x " + bmp.Height.ToString();
			this.bmpTrimFrame(ref bmp);
			if (this.checkBoxOnModule.Checked)
			{
				if (comboBoxPortText.Trim() == "")
				{
					return null;
				}
				string portName = CommunicationPort.comPortNumber(comboBoxPortText);
				int baudRate;
				// Falls back to 38400 when the speed box does not hold an integer.
				if (!int.TryParse(this.comboBoxBPS.Text, out baudRate))
				{
					baudRate = 38400;
				}
				FormPack.previewCom = new CommunicationPort(portName, baudRate, Parity.None);
				FormPack.previewCom.Open();
				if (FormPack.previewCom.IsOpen)
				{
					int displayWidth = this.GT.X;
					int sendWidth = Math.Min(bmp.Width, this.GT.X);
					int sendHeight = Math.Min(bmp.Height, this.GT.Y);
					// Sends the image in vertical strips a fiftieth of the module width wide. With
					// X = 256 the strips are 5 columns wide: 52 strips, the last one a single
					// column at x = 255. Each strip sets the cursor to its top, sends the image
					// command for columns × height, then sends that strip's pixels row by row.
					int stripWidth = displayWidth / 50;
					for (int stripX = 0; stripX < sendWidth; stripX += stripWidth)
					{
						int columns = Math.Min(stripWidth, sendWidth - stripX);
						int length;
						FormPack.previewCom.Write(this.GT.cursorSet(stripX, 0, out length), 0, length);
						FormPack.previewCom.Write(this.GT.RealtimeBitImageDsiplay(columns, sendHeight, out length), 0, length);
						if (this.GT.colorDepth == 16)
						{
							byte[] data = new byte[columns * sendHeight * 2 + 1];
							data[0] = 145;
							int index = 0;
							for (int y = 0; y < sendHeight; y++)
							{
								for (int x = stripX; x < stripX + columns; x++)
								{
									// Packs each pixel into two bytes. The first byte holds blue's
									// top 5 bits in bits 6–2, green's top 2 bits in bits 1–0, and
									// bit 7 set when the low 3 bits of R, G and B add up to at
									// least 12. The second byte holds green bits 3–5 in bits 7–5
									// and red's top 5 bits in bits 4–0. White packs to 255,255;
									// pure red packs to 0,31.
									data[index++] = (byte)((bmp.GetPixel(x, y).B & 248) >> 1 | (bmp.GetPixel(x, y).G & 192) >> 6 | ((bmp.GetPixel(x, y).R & 7) + (bmp.GetPixel(x, y).G & 7) + (bmp.GetPixel(x, y).B & 7) >= 12 ? 128 : 0));
									data[index++] = (byte)((bmp.GetPixel(x, y).G & 56) << 2 | (bmp.GetPixel(x, y).R & 248) >> 3);
								}
							}
							FormPack.previewCom.Write(data, 0, index);
						}
						else
						{
							byte[] data = new byte[columns * sendHeight * 3 + 1];
							data[0] = 152;
							int index = 0;
							for (int y = 0; y < sendHeight; y++)
							{
								for (int x = stripX; x < stripX + columns; x++)
								{
									// Other depths send 3 bytes per pixel in B, G, R order.
									data[index++] = bmp.GetPixel(x, y).B;
									data[index++] = bmp.GetPixel(x, y).G;
									data[index++] = bmp.GetPixel(x, y).R;
								}
							}
							FormPack.previewCom.Write(data, 0, index);
						}
					}
				}
				// The port is opened, used and closed within this call, so closeCommandCom finds
				// it already disposed.
				FormPack.previewCom.Close();
				FormPack.previewCom.Dispose();
			}
			this.previewText = info;
			return bmp;
		}

		/// <summary>
		/// Makes the bitmap at least the module size. Areas beyond the module width or height are
		/// darkened in place first, then everything is drawn at the origin of a black-filled
		/// canvas.
		/// </summary>
		private void bmpTrimFrame(ref Bitmap bmp)
		{
			if (bmp.Width > this.GT.X || bmp.Height > this.GT.Y)
			{
				int trimmedWidth = Math.Min(bmp.Width, this.GT.X);
				Graphics graphics = Graphics.FromImage(bmp);
				// The last matrix row adds -70/255 ≈ -0.27 to R, G and B, darkening while keeping
				// alpha.
				int darken = -70;
				float offset = darken / 255f;
				float[][] matrix = new float[5][];
				matrix[0] = new float[]
				{
					1f,
					0f,
					0f,
					0f,
					0f
				};
				matrix[1] = new float[]
				{
					0f,
					1f,
					0f,
					0f,
					0f
				};
				matrix[2] = new float[]
				{
					0f,
					0f,
					1f,
					0f,
					0f
				};
				matrix[3] = new float[]
				{
					0f,
					0f,
					0f,
					1f,
					0f
				};
				matrix[4] = new float[]
				{
					offset,
					offset,
					offset,
					0f,
					1f
				};
				ColorMatrix newColorMatrix = new ColorMatrix(matrix);
				ImageAttributes imageAttributes = new ImageAttributes();
				imageAttributes.SetColorMatrix(newColorMatrix);
				// The right overflow is darkened at full height, while the bottom band stops at
				// the module width so the corner is not darkened twice. For 300×100 against
				// 256×64, the right 44 columns and a 256×36 bottom band are dimmed.
				if (bmp.Width > this.GT.X)
				{
					graphics.DrawImage(bmp, new System.Drawing.Rectangle(this.GT.X, 0, bmp.Width - this.GT.X, bmp.Height), this.GT.X, 0, bmp.Width - this.GT.X, bmp.Height, GraphicsUnit.Pixel, imageAttributes);
				}
				if (bmp.Height > this.GT.Y)
				{
					graphics.DrawImage(bmp, new System.Drawing.Rectangle(0, this.GT.Y, trimmedWidth, bmp.Height - this.GT.Y), 0, this.GT.Y, trimmedWidth, bmp.Height - this.GT.Y, GraphicsUnit.Pixel, imageAttributes);
				}
				graphics.Dispose();
			}
			// A smaller image, such as 200×50 against 256×64, ends up padded on the right and
			// bottom.
			Bitmap bitmap = new Bitmap(Math.Max(bmp.Width, this.GT.X), Math.Max(bmp.Height, this.GT.Y));
			if (bmp.HorizontalResolution > 0 && bmp.VerticalResolution > 0) bitmap.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);
			Graphics graphics2 = Graphics.FromImage(bitmap);
			graphics2.FillRectangle(Brushes.Black, 0, 0, bitmap.Width - 1, bitmap.Height - 1);
			graphics2.DrawImage(bmp, 0, 0);
			graphics2.Dispose();
			bmp = bitmap;
		}

		/// <summary>
		/// Saves the updating flag, forces it on while the controls change, and restores it at the
		/// end, so nested calls keep the caller's value.
		/// </summary>
		private void imageFormatEnable(bool logic)
		{
			bool updating = this.updating;
			this.updating = true;
			this.radioButtonFormatNative.Enabled = logic;
			this.radioButton1b.Enabled = logic;
			this.radioButton6b.Enabled = logic;
			this.radioButton12b.Enabled = logic;
			this.radioButton16b.Enabled = logic;
			this.radioButton16bf.Enabled = logic;
			this.radioButton24b.Enabled = logic;
			this.radioButtonBmp.Enabled = logic;
			this.radioButton1Package.Enabled = logic;
			this.radioButton6pk.Enabled = logic;
			this.radioButton12pkg.Enabled = logic;
			this.radioButton24pkg.Enabled = logic;
			this.ColorNativeFormat.Enabled = logic;
			this.textBoxFolderStartAdd.Enabled = logic;
			this.labelStartAdd.Enabled = logic;
			this.LabelImageResolution.Enabled = logic;
			this.textBoxResolution.Enabled = logic;
			if (!logic)
			{
				this.textBoxFolderStartAdd.Text = "";
				this.textBoxResolution.Text = "";
			}
            // Dither can be enabled only when the controls are on and a reduced-depth format is
            // checked. Native, BMP and the 24-bit options leave it off.
            this.checkBoxDither.Enabled = (logic && (this.radioButton1b.Checked || this.radioButton6b.Checked || this.radioButton12b.Checked || 
                this.radioButton16b.Checked || this.radioButton16bf.Checked || this.radioButton1Package.Checked || this.radioButton6pk.Checked || this.radioButton12pkg.Checked));
			this.updating = updating;
		}

		/// <summary>
		/// Output size follows the compensation mode: 0 scales the width by ratio, 1 divides the
		/// height by ratio, and any other mode keeps the size. Both scaled sizes round up.
		/// </summary>
		private void bmpConvertFast(ref Bitmap bmp, float ratio, int compensateMode, GTModule.imageFormat format, out int XX, out int YY)
		{
			switch (compensateMode)
			{
				case 0:
					XX = (int)Math.Ceiling(bmp.Width * ratio);
					YY = bmp.Height;
					break;
				case 1:
					XX = bmp.Width;
					YY = (int)Math.Ceiling(bmp.Height / ratio);
					break;
				default:
					XX = bmp.Width;
					YY = bmp.Height;
					break;
			}
			Bitmap scaled = new Bitmap(bmp, XX, YY);
			// A native request resolves to the module's own format, and the requested depth is
			// then capped to that format. Monochrome modules always get Monochrome; 6-bit modules
			// turn 12-bit, 16-bit, 24-bit or BMP into Color6bit. For example, Color24 on a
			// Color12Bit module becomes Color12Bit, while Color12Bit on a Color16 module stays as
			// it is.
			if (format == GTModule.imageFormat.NativeFormat)
			{
				format = this.GT.NativeColorFormat;
			}
			switch (this.GT.NativeColorFormat)
			{
				case GTModule.imageFormat.Monochrome:
				case GTModule.imageFormat.MonochromePacked:
					format = GTModule.imageFormat.Monochrome;
					break;
				case GTModule.imageFormat.Color6bit:
				case GTModule.imageFormat.Color6bitPacked:
					if (format == GTModule.imageFormat.Color12Bit || format == GTModule.imageFormat.Color12bitPacked || format == GTModule.imageFormat.Color16 || format == GTModule.imageFormat.Color16HS || format == GTModule.imageFormat.Color24 || format == GTModule.imageFormat.Color24Packed || format == GTModule.imageFormat.BMPFileFormat)
					{
						format = GTModule.imageFormat.Color6bit;
					}
					break;
				case GTModule.imageFormat.Color12Bit:
				case GTModule.imageFormat.Color12bitPacked:
					if (format == GTModule.imageFormat.Color16 || format == GTModule.imageFormat.Color16HS || format == GTModule.imageFormat.Color24 || format == GTModule.imageFormat.Color24Packed || format == GTModule.imageFormat.BMPFileFormat)
					{
						format = GTModule.imageFormat.Color12Bit;
					}
					break;
				case GTModule.imageFormat.Color16:
				case GTModule.imageFormat.Color16HS:
					if (format == GTModule.imageFormat.Color24 || format == GTModule.imageFormat.Color24Packed || format == GTModule.imageFormat.BMPFileFormat)
					{
						format = GTModule.imageFormat.Color16;
					}
					break;
			}
			// Only the scaled bitmap is read here; its bytes are copied out and it is unlocked
			// before colourConv runs, so colourConv works on this copy of XX x YY pixels with the
			// scaled bitmap's stride. The converted bytes then go back into the scaled bitmap,
			// which replaces the caller's bitmap.
			BitmapData bitmapData = scaled.LockBits(new System.Drawing.Rectangle(0, 0, scaled.Width, scaled.Height), ImageLockMode.ReadWrite, scaled.PixelFormat);
			byte[] pixels = new byte[bitmapData.Stride * scaled.Height];
			Marshal.Copy(bitmapData.Scan0, pixels, 0, pixels.Length);
			scaled.UnlockBits(bitmapData);
			int stride = bitmapData.Stride;
			this.colourConv(format, ref scaled, XX, YY, stride, ref pixels, "");
			bitmapData = scaled.LockBits(new System.Drawing.Rectangle(0, 0, scaled.Width, scaled.Height), ImageLockMode.WriteOnly, scaled.PixelFormat);
			Marshal.Copy(pixels, 0, bitmapData.Scan0, pixels.Length);
			scaled.UnlockBits(bitmapData);
			bmp = scaled;
		}

		/// <summary>
		/// Same sizing and format capping as bmpConvertFast. In addition, dithered monochrome
		/// modules map to MonochromeDither, and the pixel buffer stays locked for read-write while
		/// colourConv runs, until the converted bytes are copied back.
		/// </summary>
		private void bmpConvert(ref Bitmap bmp, float ratio, int compensateMode, GTModule.imageFormat format, out int XX, out int YY)
		{
			switch (compensateMode)
			{
				case 0:
					XX = (int)Math.Ceiling(bmp.Width * ratio);
					YY = bmp.Height;
					break;
				case 1:
					XX = bmp.Width;
					YY = (int)Math.Ceiling(bmp.Height / ratio);
					break;
				default:
					XX = bmp.Width;
					YY = bmp.Height;
					break;
			}
			Bitmap scaled = new Bitmap(bmp, XX, YY);
			if (format == GTModule.imageFormat.NativeFormat)
			{
				format = this.GT.NativeColorFormat;
			}
			switch (this.GT.NativeColorFormat)
			{
				case GTModule.imageFormat.Monochrome:
				case GTModule.imageFormat.MonochromePacked:
					format = GTModule.imageFormat.Monochrome;
					break;
                case GTModule.imageFormat.MonochromeDither:
                case GTModule.imageFormat.MonochromePackedDither:
                    format = GTModule.imageFormat.MonochromeDither;
					break;
                case GTModule.imageFormat.Color6bit:
				case GTModule.imageFormat.Color6bitPacked:
					if (format == GTModule.imageFormat.Color12Bit || format == GTModule.imageFormat.Color12bitPacked || format == GTModule.imageFormat.Color16 || format == GTModule.imageFormat.Color16HS || format == GTModule.imageFormat.Color24 || format == GTModule.imageFormat.Color24Packed || format == GTModule.imageFormat.BMPFileFormat)
					{
						format = GTModule.imageFormat.Color6bit;
					}
					break;
				case GTModule.imageFormat.Color12Bit:
				case GTModule.imageFormat.Color12bitPacked:
					if (format == GTModule.imageFormat.Color16 || format == GTModule.imageFormat.Color16HS || format == GTModule.imageFormat.Color24 || format == GTModule.imageFormat.Color24Packed || format == GTModule.imageFormat.BMPFileFormat)
					{
						format = GTModule.imageFormat.Color12Bit;
					}
					break;
				case GTModule.imageFormat.Color16:
				case GTModule.imageFormat.Color16HS:
					if (format == GTModule.imageFormat.Color24 || format == GTModule.imageFormat.Color24Packed || format == GTModule.imageFormat.BMPFileFormat)
					{
						format = GTModule.imageFormat.Color16;
					}
					break;
			}
			BitmapData bitmapData = scaled.LockBits(new System.Drawing.Rectangle(0, 0, scaled.Width, scaled.Height), ImageLockMode.ReadWrite, scaled.PixelFormat);
			byte[] pixels = new byte[bitmapData.Stride * scaled.Height];
			Marshal.Copy(bitmapData.Scan0, pixels, 0, pixels.Length);
			int stride = bitmapData.Stride;
			this.colourConv(format, ref scaled, XX, YY, stride, ref pixels, "");
			Marshal.Copy(pixels, 0, bitmapData.Scan0, pixels.Length);
			scaled.UnlockBits(bitmapData);
			bmp = scaled;
		}
	}
}
