/*
 * Builds a preview of the selected tree image and, when the on-module option is checked, sends it
 * to the module over a serial port. previewPictureAsync loads and sizes the picture, takes a
 * ticket from the shared counter previewTicketNumber, and awaits convertAndSendPreviewAsync.
 * Between steps that method yields and stops early when a newer ticket exists or
 * previewBreakRequest is set. breakPreviewAsync raises that flag and waits until the shared
 * previewCom port has been disposed. The isPicBoxPreviewUpToDate flag lets a repeat call reuse the
 * displayed image and skip conversion.
 */
using JaltaNex;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using static JaltaNex.GTModule;
using static JaltaNex.GTModule.imageFormat;
using System.Management;
using static QuaretiaUSBCOM.CommunicationPort;
using System.Threading;
using System.Threading.Tasks;
namespace GTOMP
{
    public partial class FormPack : Form
    {
        static string[] comPorts = new string[] { };
        /// <summary>
        /// Only acts while the shared port is open and the read-out group is hidden; otherwise
        /// nothing is flagged. The wait polls every 10 ms until the port is null, disposed or
        /// disposing, which the running preview does when it closes the port.
        /// </summary>
        async void breakPreviewAsync()
        {
            if (previewCom != null && !previewCom.disposed && previewCom.IsOpen && !previewCom.disposing && !groupBoxReadOut.Visible)
            {
                lock (thisLock)
                {
                    previewBreakRequest = true;
                }
                await Task.Run(() =>
                   {
                       while (previewCom != null && !previewCom.disposed && !previewCom.disposing)
                       {
                           Thread.Sleep(10);
                       }
                       return 0;
                   });
            }
        }
        /// <summary>
        /// Runs on the UI thread; each call supersedes earlier ones through the ticket, so fast
        /// reselection leaves only the newest result on screen.
        /// </summary>
        private async void previewPictureAsync()
        {
            textBoxImageInfo.Enabled = false;
            // The port text is captured now, so a later change to the combo box does not redirect
            // this preview.
            string comboBoxPortText = comboBoxPort.Text;
            // The format comes from the parent folder's tag; a folder set to default falls back to
            // the native format.
            imageFormat format = ((Folder)treeView1.SelectedNode.Parent.Tag).imageFormat;
            if (format == UseDefalt) format = NativeFormat;
            imageFormatDic[format].Checked = true;
            checkBoxDither.Checked = (format & Dither) == Dither;
            // When the preview is stale, a blank 480 x 272 bitmap is put in place; its size is
            // used below when the loaded picture is scaled into the box.
            if (!isPicBoxPreviewUpToDate) pictureBoxPreview.Image = new Bitmap(480, 272);
            Bitmap bitmap;
            try
            {
                // A name with one leading backslash, and not two, is relative to the save file's
                // folder: for a save file "d\p.x" and name "\files\a.png" the path is
                // "d\files\a.png". Any other name is used as a path as it stands.
                if (!treeView1.SelectedNode.Name.StartsWith(@"\\") && treeView1.SelectedNode.Name.StartsWith(@"\"))
                { // if file body is in /files folder
                    string fileName = Path.GetFullPath(Path.GetDirectoryName(saveFileName) + treeView1.SelectedNode.Name);
                    bitmap = new Bitmap(fileName);
                }
                else
                { // if file body is custom and outside /files folder
                    bitmap = new Bitmap(treeView1.SelectedNode.Name);
                }
            }
            catch
            {
                // Any load failure yields a not-found picture drawn at the module size, in the
                // language chosen in the menu, so the rest of the method still has a bitmap.
                bitmap = new Bitmap(GT.X, GT.Y);
                Graphics g = Graphics.FromImage(bitmap);
                if (japaneseToolStripMenuItem.Checked)
                {
                    g.DrawImage(Properties.Resources.FileNotFound_j, 0, 0, GT.X, GT.Y);
                }
                else
                {
                    g.DrawImage(Properties.Resources.FileNotFound, 0, 0, GT.X, GT.Y);
                }
                g.Dispose();
            }
            // Kept before any resizing so the info text reports the file's own size.
            Size imageOriginalSize = new Size(bitmap.Width, bitmap.Height);
            pictureBoxPreview.Visible = true;
            textBoxPreview.Visible = false;
            if (!isPicBoxPreviewUpToDate)
            {
                // Fits the image inside the box while keeping its ratio, with integer division.
                // For a 400 x 300 box and a 1000 x 500 image, 1000*300/400 = 750 is not below 500,
                // so the width becomes 400 and the height 400*500/1000 = 200.
                if (bitmap.Width * previewH / previewW < bitmap.Height)
                {
                    pictureBoxPreview.Height = previewH;
                    pictureBoxPreview.Width = previewH * bitmap.Width / bitmap.Height;
                }
                else
                {
                    pictureBoxPreview.Width = previewW;
                    pictureBoxPreview.Height = previewW * bitmap.Height / bitmap.Width;
                }
                // A positive imageSize forces the bitmap to that size before conversion; zero in
                // either dimension keeps the loaded size.
                if (imageSize.Width > 0 && imageSize.Height > 0)
                {
                    bitmap = new Bitmap(bitmap, imageSize);
                }
            }
            int ticket;
            lock (thisLock)
            {
                // Taken under the lock so each call gets a distinct, larger number; later checks
                // compare it with the current counter.
                ticket = ++previewTicketNumber;
            }
            if (isPicBoxPreviewUpToDate)
            {
                // When the preview is current, the displayed image is reused and the conversion
                // steps in convertAndSendPreviewAsync are skipped.
                bitmap = new Bitmap(pictureBoxPreview.Image);
            }
            else
            {
                pictureBoxPreview.Image = new Bitmap(bitmap, pictureBoxPreview.Image.Size);
            }
            // Not awaited: the older preview is asked to stop while this one goes on.
            breakPreviewAsync();
            Refresh();
            Cursor = Cursors.WaitCursor;
            try
            {
                bitmap = await convertAndSendPreviewAsync(ticket, bitmap, format, comboBoxPortText);
            }
            catch (Exception ex)
            {
                // A failed preview (a pitch box that is not a number, a port that fails) is shown
                // in the info box in place of a result; a port it left open is released.
                bitmap = null;
                textBoxImageInfo.Text = "Preview Error\r\n" + ex.Message;
                if (checkBoxOnModule.Checked && ticket == previewTicketNumber && previewCom != null && !previewCom.disposed) previewCom.Dispose();
            }
            Cursor = Cursors.Default;
            pictureBoxPreview.Cursor = Cursors.Default;
            // Only the newest run that succeeded and was not interrupted replaces the picture and
            // info text; the box is refitted to the converted bitmap's ratio.
            if (bitmap != null && ticket == previewTicketNumber && previewBreakRequest == false)
            {
                if (bitmap.Width * previewH / previewW < bitmap.Height)
                {
                    pictureBoxPreview.Height = previewH;
                    pictureBoxPreview.Width = previewH * bitmap.Width / bitmap.Height;
                }
                else
                {
                    pictureBoxPreview.Width = previewW;
                    pictureBoxPreview.Height = previewW * bitmap.Height / bitmap.Width;
                }
                pictureBoxPreview.Image = bitmap;
                string s = "";
                s += "Original Image Size\r\n" + imageOriginalSize.Width.ToString() + " x " + imageOriginalSize.Height.ToString() + "\r\n";
                if (japaneseToolStripMenuItem.Checked)
                    s += "　　↓\r\n";
                else
                    s += "      v\r\n      v\r\n";
                if (!isPicBoxPreviewUpToDate)
                    textBoxImageInfo.Text = s + previewText;
            }
            textBoxImageInfo.Enabled = true;
            // Set only by the newest selection, so an outdated run cannot mark the preview
            // current; a failed one is not current either.
            if (ticket == previewTicketNumber && bitmap != null) isPicBoxPreviewUpToDate = true;
        }
        /// <summary>
        /// Returns the converted bitmap even when it stops early, so the caller decides by ticket
        /// and flag whether to show it. Exceptions from parsing or the port propagate to the
        /// caller.
        /// </summary>
        public async Task<Bitmap> convertAndSendPreviewAsync(int MyTicket, Bitmap bmp, imageFormat format, string comboBoxPortText)
        {
            string txt;
            int w, h;
            txt = "";
            // Conversion runs only for a stale preview. A property item with id 0x0112 chooses a
            // rotation from its first value byte: 3 turns 180, 6 turns 90, 8 turns 270, and any
            // other value leaves the image as is.
            if (!isPicBoxPreviewUpToDate)
            {
                RotateFlipType rotateFlipType = RotateFlipType.RotateNoneFlipNone;
                foreach (System.Drawing.Imaging.PropertyItem pi in bmp.PropertyItems)
                {
                    if (pi.Id == 0x0112)
                    {
                        switch (pi.Value[0])
                        {
                            case 7: break;
                            case 3: rotateFlipType = RotateFlipType.Rotate180FlipNone; break;
                            case 6: rotateFlipType = RotateFlipType.Rotate90FlipNone; break;
                            case 8: rotateFlipType = RotateFlipType.Rotate270FlipNone; break;
                        }
                    }
                }
                bmp.RotateFlip(rotateFlipType);
                // The pitch ratio is Y over X, e.g. 0.3 / 0.2 = 1.5; a box that is not a number
                // makes float.Parse throw.
                bmpConvert(ref bmp, float.Parse(textBoxPitchY.Text) / float.Parse(textBoxPitchX.Text), comboBoxCompensate.SelectedIndex, format, out w, out h);
            }
            // Each one-millisecond delay yields to the UI, so a newer selection or an abort can
            // change the ticket or the flag before the next step.
            await Task.Delay(1);
            if (MyTicket != previewTicketNumber) return bmp;
            // A break request is consumed here and cleared, so it stops only this run.
            if (previewBreakRequest)
            {
                bool isLocked = false;
                try
                {
                    Monitor.Enter(this, ref isLocked);
                    previewBreakRequest = false;
                }
                finally
                {
                    if (isLocked) Monitor.Exit(this);
                }
                return bmp;
            }
            if (!isPicBoxPreviewUpToDate)
            {
                txt += "Compensated Size\r\n" + bmp.Width.ToString() + " x " + bmp.Height.ToString();
                previewText = txt;
            }

            await Task.Delay(1);
            if (MyTicket != previewTicketNumber) return bmp;
            if (previewBreakRequest)
            {
                bool isLocked = false;
                try
                {
                    Monitor.Enter(this, ref isLocked);
                    previewBreakRequest = false;
                }
                finally
                {
                    if (isLocked) Monitor.Exit(this);
                }
                return bmp;
            }

            // The module is sent this copy taken before trimming, while the returned bitmap is the
            // trimmed one.
            Bitmap bmpOrg = new Bitmap(bmp);
            if (!isPicBoxPreviewUpToDate) bmpTrimFrame(ref bmp);
            await Task.Delay(1);
            if (MyTicket != previewTicketNumber) return bmp;
            if (previewBreakRequest)
            {
                bool isLocked = false;
                try
                {
                    Monitor.Enter(this, ref isLocked);
                    previewBreakRequest = false;
                }
                finally
                {
                    if (isLocked) Monitor.Exit(this);
                }
                return bmp;
            }

            if (checkBoxOnModule.Checked && comportTest())
            {
                // An empty port name ends the run with the converted bitmap and no port is opened.
                if (comboBoxPortText.Trim() == "") return bmp;
                var portName = comPortNumber(comboBoxPortText);
                // A port is created only if none is usable; an open port left by another run is
                // reused. A baud box that does not parse falls back to 38400.
                if (previewCom == null || previewCom.disposed || previewCom.disposing)
                {
                    int baudrate;
                    if (!int.TryParse(comboBoxBPS.Text, out baudrate)) baudrate = 38400;
                    previewCom = new QuaretiaUSBCOM.CommunicationPort(portName, baudrate, Parity.None);
                }
                if (!previewCom.IsOpen) previewCom.Open();
                if (previewCom.IsOpen)
                {
                    if (checkBoxOnModule.Checked) { buttonAbort.Visible = true; Refresh(); }
                    int GTColumns = GT.X;
                    int bmpTotalColumns = Math.Min(bmpOrg.Width, GT.X);
                    int bmpTotalRows = Math.Min(bmpOrg.Height, GT.Y);
                    // Columns go out in strips whose width is a multiple of 8 that grows with the
                    // module width: 800 gives (4/8+1)*8 = 8, 1600 gives (8/8+1)*8 = 16.
                    int block = (GTColumns / 200 / 8 + 1) * 8;
                    int rc;
                    byte[] ret;
                    previewCom.Write(GT.ClearScreen(out rc), 0, rc);
                    // Strips start at the left edge; the image is clipped to the module's width
                    // and height, and the last strip may be narrower.
                    for (int column = 0; column < bmpTotalColumns; column += block)
                    {
                        if (checkBoxOnModule.Checked)
                        {
                            await Task.Delay(1);
                        }
                        // Once superseded or asked to break, the remaining strips are skipped but
                        // the loop still runs out and the cursor is reset.
                        if (MyTicket == previewTicketNumber && previewBreakRequest == false)
                        {
                            int blockUnit = Math.Min(block, bmpTotalColumns - column);
                            previewCom.Write(GT.cursorSet(column, 0, out rc), 0, rc);
                            previewCom.Write(GT.RealtimeBitImageDsiplay(blockUnit, bmpTotalRows, out rc), 0, rc);
                            int pos;
                            switch (GT.colorDepth)
                            {
                                case 16:
                                    {
                                        ret = new byte[blockUnit * bmpTotalRows * 2 + 1];
                                        ret[0] = 0x91;
                                        pos = 0;
                                        for (int y = 0; y < bmpTotalRows; y++)
                                            for (int x = column; x < column + blockUnit; x++)
                                            {
                                                // Packs each pixel into two bytes, row by row across
                                                // the strip: blue's top five bits and green's top
                                                // two bits, with the high bit set when the low three
                                                // bits of red, green and blue sum to 12 or more;
                                                // then green's middle three bits above red's top
                                                // five bits.
                                                ret[pos++] = (byte)
                                                 (((bmpOrg.GetPixel(x, y).B & 0xf8) >> 1
                                                 | (bmpOrg.GetPixel(x, y).G & 0xc0) >> 6)
                                                 | ((bmpOrg.GetPixel(x, y).R & 0x7) + (bmpOrg.GetPixel(x, y).G & 0x7) + (bmpOrg.GetPixel(x, y).B & 0x7) >= 12 ? 0x80 : 0));
                                                ret[pos++] = (byte)
                                                ((bmpOrg.GetPixel(x, y).G & 0x38) << 2
                                                 | (bmpOrg.GetPixel(x, y).R & 0xf8) >> 3);
                                            }
                                        previewCom.Write(ret, 0, pos);
                                        break;
                                    }
                                case 24:
                                    {
                                        ret = new byte[blockUnit * bmpTotalRows * 3 + 1];
                                        ret[0] = 0x98;
                                        pos = 0;
                                        for (int y = 0; y < bmpTotalRows; y++)
                                            for (int x = column; x < column + blockUnit; x++)
                                            {
                                                // Three bytes per pixel, in blue, green, red order.
                                                ret[pos++] = bmpOrg.GetPixel(x, y).B;
                                                ret[pos++] = bmpOrg.GetPixel(x, y).G;
                                                ret[pos++] = bmpOrg.GetPixel(x, y).R;
                                            }
                                        previewCom.Write(ret, 0, pos);
                                        break;
                                    }
                            }
                        }
                    }
                    previewCom.Write(GT.cursorSet(0, 0, out rc), 0, rc);
                }
                // Only the newest run closes and disposes the shared port; a superseded run leaves
                // it for the newer one. Disposal is what ends the wait in breakPreviewAsync.
                if (MyTicket == previewTicketNumber)
                {
                    previewCom.Close();
                    previewCom.Dispose();
                }
                buttonAbort.Visible = false;
            }
            await Task.Delay(1);
            // Any interruption is reported in the info text as an aborted preview, and the request
            // is cleared so that the next preview runs.
            if (MyTicket != previewTicketNumber || previewBreakRequest == true)
            {
                previewBreakRequest = false;
                previewText = "Abort Preview\r\n" + txt;
                return bmp;
            }
            previewText = txt;
            return bmp;
        }
    }
}
