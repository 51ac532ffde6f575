/*
 * Converts a 32-bit pixel buffer into one of several image encodings and appends the encoded bytes
 * to the shared memoryImage buffer at memoryAddress, advancing that address as it goes. Each
 * switch case is one output format: 1-bit thresholded or error-diffused monochrome, 6-, 12- and
 * 16-bit colour (optionally dithered), run-length packed 6-, 12- and 24-bit colour, raw 24-bit, or
 * a whole BMP file copied from disk. Apart from the BMP, packed 24-bit and raw 24-bit cases, the
 * quantised colour is also written back into srcPixels so the caller's bitmap can show what the
 * encoding kept. Dithered cases run one error-diffusion pass per channel over srcPixels before the
 * encode pass, so the encode pass must come last. The return value is the number of bytes the
 * chosen format is meant to occupy.
 */
#region Using directives
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
#endregion

namespace GTOMP {
    public partial class FormPack : System.Windows.Forms.Form {

        /// <summary>
        /// Reads srcPixels as 4 bytes per pixel, XX pixels by YY rows, with rows stride bytes
        /// apart; pixel (x, y) starts at x * 4 + stride * y. Bytes 2, 1 and 0 of a pixel are
        /// combined as 0xRRGGBB (byte 2 highest), and byte 3 is not read. The fixed-size formats
        /// use XX and YY for their loops but take their returned size from bmp.Width and
        /// bmp.Height. Run-length packed formats loop over bmp.Width and bmp.Height and return the
        /// count of bytes they produced. path is used only by the BMP case.
        /// </summary>
        private int colourConv(JaltaNex.GTModule.imageFormat format, ref Bitmap bmp, int XX, int YY, int stride, ref byte[] srcPixels, String path) {
            // nextCol does two jobs: in the monochrome cases it gathers pixel bits into a byte,
            // and in the packed cases it holds the length of the current run.
            int col, dat, count, nextCol = 0;
            int size = 0;
            int bgCol, newCol;
            int x, y;
            double err, cur;
            // Error rows for dithering: errx holds error carried into the row being processed and
            // errxp1 gathers error for the row below. Both are indexed 1..XX with a spare slot at
            // each end, so the x - 1 and x + 1 neighbours of the first and last pixel stay in
            // range.
            double []errx, errxp1;
            // Scratch buffer for one packed row, filled from its end towards its start because
            // rows are scanned right to left.
            byte[] packingDat;
            switch (format) {
                // Formats not listed here write nothing and report a size of 0.
                default:
                    size = 0;
                    break;
                case JaltaNex.GTModule.imageFormat.Monochrome:
                case JaltaNex.GTModule.imageFormat.MonochromePacked:
                    // One bit per pixel, with each row rounded up to whole bytes: a 10-pixel-wide
                    // image takes (10 + 7) / 8 = 2 bytes per row.
                    size = (bmp.Width + 7) / 8 * bmp.Height;
                    try {
                        for (y = 0; y < YY; y++) {
                            // count is the number of bit positions left in the byte being built,
                            // so it restarts at 8 for every row.
                            count = 8;
                            nextCol = 0;
                            for (x = 0; x < XX; x++) {
                                // Shifting before the test puts the first pixel of each group of
                                // eight into the most significant bit.
                                nextCol <<= 1;
                                col = x * 4 + stride * y;
                                // Weighted sum of red 299, green 587 and blue 114, compared with
                                // 76800. A grey of 76 gives 76000 and turns black, while a grey of
                                // 77 gives 77000 and turns white.
                                if (srcPixels[col + 2] * 299 + srcPixels[col + 1] * 587 + srcPixels[col + 0] * 114 > 76800) {
                                    // The pixel is overwritten with pure white or black so the
                                    // buffer shows the 1-bit result.
                                    srcPixels[col + 2] = 255;
                                    srcPixels[col + 1] = 255;
                                    srcPixels[col + 0] = 255;
                                    // A white pixel sets the low bit, so white is 1 and black is 0
                                    // in the output.
                                    nextCol++;
                                } else {
                                    srcPixels[col + 2] = 0;
                                    srcPixels[col + 1] = 0;
                                    srcPixels[col + 0] = 0;
                                }
                                // After eight pixels the byte is stored. nextCol is not cleared,
                                // but the (byte) cast keeps only the last eight bits, so older
                                // bits drop out.
                                if (--count == 0) {
                                    memoryImage[memoryAddress++] = (byte)nextCol;
                                    count = 8;
                                }
                            }
                            // Pads a partial last byte. For width 10, two bits remain with count
                            // 6, and nextCol << 6 moves them to the top two bits of the stored
                            // byte, with zeros below.
                            if (count != 8) {
                                memoryImage[memoryAddress++] = (byte)(nextCol << count);
                            }
                        }
                    } catch (IndexOutOfRangeException ) {
                        ;
                    }
                    break;
                case JaltaNex.GTModule.imageFormat.MonochromeDither:
                case JaltaNex.GTModule.imageFormat.MonochromePackedDither:
                    // Same byte layout as the plain monochrome case; only the choice of each bit
                    // differs.
                    size = (bmp.Width + 7) / 8 * bmp.Height;
                    // Fresh arrays start at zero, so the first row gets no incoming error.
                    errx = new double[XX + 2];
                    errxp1 = new double[XX + 2];
                    try {
                        for (y = 0; y < YY; y++) {
                            count = 8;
                            nextCol = 0;
                            // x runs 1..XX so it can index the error arrays directly; the pixel
                            // itself is x - 1.
                            for (x = 1; x <= XX; x++) {
                                nextCol <<= 1;
                                col = (x - 1) * 4 + stride * y;
                                // Luma scaled to 0..1; pure white gives 1.0.
                                err = (srcPixels[col + 2] * 299 + srcPixels[col + 1] * 587 + srcPixels[col + 0] * 114) / 1000.0d / 255.0D;
                                cur = err + errx[x];
                                // A pixel becomes white only when its value plus the carried error
                                // reaches 1.0; anything lower becomes black and passes its whole
                                // value on as error.
                                if (cur < 1.0d) {
                                    srcPixels[col + 2] = 0;
                                    srcPixels[col + 1] = 0;
                                    srcPixels[col + 0] = 0;
                                } else {
                                    srcPixels[col + 2] = 255;
                                    srcPixels[col + 1] = 255;
                                    srcPixels[col + 0] = 255;
                                    nextCol++;
                                    // After choosing white, subtracting 1 leaves the part of the
                                    // value that white did not use, which is what gets spread.
                                    cur--;
                                }
                                // Floyd–Steinberg weights: 7/16 to the right neighbour in this
                                // row, and 3/16, 5/16 and 1/16 to the lower-left, lower and
                                // lower-right neighbours in the next row.
                                errx[x + 1] += cur * 7.0d / 16.0d;
                                errxp1[x - 1] += cur * 3.0d / 16.0d;
                                errxp1[x] += cur * 5.0d / 16.0d;
                                errxp1[x + 1] += cur * 1.0d / 16.0d;
                                if (--count == 0) {
                                    memoryImage[memoryAddress++] = (byte)nextCol;
                                    count = 8;
                                }
                            }
                            // Moves the next row's gathered error into place as the current row
                            // and zeroes the gathering row. Leaving errxp1 uncleared would
                            // double-count error on later rows.
                            Array.Copy(errxp1, errx, errxp1.Length); Array.Clear(errxp1, 0, errxp1.Length);
                            if (count != 8) {
                                memoryImage[memoryAddress++] = (byte)(nextCol << count);
                            }
                        }
                    } catch (IndexOutOfRangeException ) {
                        ;
                    }
                    break;
                case JaltaNex.GTModule.imageFormat.Color6bit:
                    // One byte per pixel.
                    size = bmp.Width * bmp.Height;
                    try {
                        for (y = 0; y < YY; y++) {
                            for (x = 0; x < XX; x++) {
                                col = x * 4 + stride * y;
                                // Builds 0xRRGGBB from the pixel, with byte 2 in the high
                                // position.
                                dat = srcPixels[col + 2] << 16;
                                dat |= srcPixels[col + 1] << 8;
                                dat |= srcPixels[col + 0];
                                // Keeps the top two bits of each channel and packs them as
                                // 00BBGGRR: red goes to bits 1..0, green to bits 3..2 and blue to
                                // bits 5..4. Pure red 0xFF0000 gives 0x03, and pure blue 0x0000FF
                                // gives 0x30.
                                dat = (dat & 0xC00000) >> 22 | (dat & 0xC000) >> 12 | (dat & 0xc0) >> 2;
                                memoryImage[memoryAddress++] = (byte)dat;
                                // The preview keeps the same two bits per channel, so each channel
                                // becomes 0, 64, 128 or 192.
                                srcPixels[col + 2] &= 0xc0;
                                srcPixels[col + 1] &= 0xc0;
                                srcPixels[col + 0] &= 0xc0;
                            }
                        }
                    } catch (IndexOutOfRangeException) {
                        ;
                    }
                    break;
                case JaltaNex.GTModule.imageFormat.Color6bitDither:
                    // Dithering runs first, as three whole-image passes in the order byte 2, byte
                    // 1, byte 0. The encode loop further down then reads the already-quantised
                    // values.
                    size = bmp.Width * bmp.Height;
                    errx = new double[XX + 2];
                    errxp1 = new double[XX + 2];
                    // These passes sit outside any try block, so an index past the end of
                    // srcPixels propagates to the caller.
                    for (y = 0; y < YY; y++) {
                        for (x = 1; x <= XX; x++) {
                            col = (x - 1) * 4 + stride * y;
                            // The channel's own value, scaled to 0..1.
                            err = srcPixels[col + 2] / 255.0d;
                            cur = err + errx[x];
                            // The incoming error can push the sum outside 0..1, so it is clamped
                            // before it is quantised.
                            if (cur < 0) {
                                cur = 0;
                            } else if (cur > 1) {
                                cur = 1;
                            }
                            // Scales back to 0..255, truncating, then keeps the top two bits. For
                            // example, cur 0.9 gives 229, which masks to 192.
                            int b = (byte)((byte)(cur * 255) & 0xc0);
                            // The residual passed on is the pixel's own value minus the chosen
                            // level. Error received from neighbours steers the choice but is not
                            // passed further.
                            cur = err - b / 255.0d;
                            // Stores the quantised level in place, so the encode pass reads it.
                            srcPixels[col + 2] = (byte)b;
                            errx[x + 1] += cur * 7.0d / 16.0d;
                            errxp1[x - 1] += cur * 3.0d / 16.0d;
                            errxp1[x] += cur * 5.0d / 16.0d;
                            errxp1[x + 1] += cur * 1.0d / 16.0d;
                        }
                        Array.Copy(errxp1, errx, errxp1.Length); Array.Clear(errxp1, 0, errxp1.Length);
                    }
                    // errx is not reset between channel passes, so this channel's first row begins
                    // with the error left over from the previous channel's last row.
                    for (y = 0; y < YY; y++) {
                        for (x = 1; x <= XX; x++) {
                            col = (x - 1) * 4 + stride * y;
                            err = srcPixels[col + 1] / 255.0d;
                            cur = err + errx[x];
                            if (cur < 0) {
                                cur = 0;
                            } else if (cur > 1) {
                                cur = 1;
                            }
                            int b = (byte)((byte)(cur * 255) & 0xc0);
                            cur = err - b / 255.0d;
                            srcPixels[col + 1] = (byte)b;
                            errx[x + 1] += cur * 7.0d / 16.0d;
                            errxp1[x - 1] += cur * 3.0d / 16.0d;
                            errxp1[x] += cur * 5.0d / 16.0d;
                            errxp1[x + 1] += cur * 1.0d / 16.0d;
                        }
                        Array.Copy(errxp1, errx, errxp1.Length); Array.Clear(errxp1, 0, errxp1.Length);
                    }
                    // Third pass, same steps for byte 0.
                    for (y = 0; y < YY; y++) {
                        for (x = 1; x <= XX; x++) {
                            col = (x - 1) * 4 + stride * y;
                            err = srcPixels[col + 0] / 255.0d;
                            cur = err + errx[x];
                            if (cur < 0) {
                                cur = 0;
                            } else if (cur > 1) {
                                cur = 1;
                            }
                            int b = (byte)((byte)(cur * 255) & 0xc0);
                            cur = err - b / 255.0d;
                            srcPixels[col + 0] = (byte)b;
                            errx[x + 1] += cur * 7.0d / 16.0d;
                            errxp1[x - 1] += cur * 3.0d / 16.0d;
                            errxp1[x] += cur * 5.0d / 16.0d;
                            errxp1[x + 1] += cur * 1.0d / 16.0d;
                        }
                        Array.Copy(errxp1, errx, errxp1.Length); Array.Clear(errxp1, 0, errxp1.Length);
                    }
                    // Same packing as the plain 6-bit case. The values were already masked by the
                    // dither passes, so the masking at the end of this loop changes nothing here.
                    try {
                        for (y = 0; y < YY; y++) {
                            for (x = 0; x < XX; x++) {
                                col = x * 4 + stride * y;
                                dat = srcPixels[col + 2] << 16;
                                dat |= srcPixels[col + 1] << 8;
                                dat |= srcPixels[col + 0];
                                dat = (dat & 0xC00000) >> 22 | (dat & 0xC000) >> 12 | (dat & 0xc0) >> 2;
                                memoryImage[memoryAddress++] = (byte)dat;
                                srcPixels[col + 2] &= 0xc0;
                                srcPixels[col + 1] &= 0xc0;
                                srcPixels[col + 0] &= 0xc0;
                            }
                        }
                    } catch (IndexOutOfRangeException) {
                        ;
                    }
                    break;
                case JaltaNex.GTModule.imageFormat.Color6bitPacked:
                case JaltaNex.GTModule.imageFormat.Color6bitPackedDither:
                    // Size is counted from the bytes actually produced, since run-length output
                    // varies row by row.
                    size = 0;
                    // One byte per pixel is the most a row can need: each output byte covers at
                    // least one pixel.
                    packingDat = new byte[bmp.Width];
                    // Only the Dither variant quantises srcPixels first; the plain packed variant
                    // encodes the pixels as they are.
                    if (format == JaltaNex.GTModule.imageFormat.Color6bitPackedDither) {
                        errx = new double[XX + 2];
                        errxp1 = new double[XX + 2];
                        for (y = 0; y < YY; y++) {
                            for (x = 1; x <= XX; x++) {
                                col = (x - 1) * 4 + stride * y;
                                err = srcPixels[col + 2] / 255.0d;
                                cur = err + errx[x];
                                if (cur < 0) {
                                    cur = 0;
                                } else if (cur > 1) {
                                    cur = 1;
                                }
                                int b = (byte)((byte)(cur * 255) & 0xc0);
                                cur = err - b / 255.0d;
                                srcPixels[col + 2] = (byte)b;
                                errx[x + 1] += cur * 7.0d / 16.0d;
                                errxp1[x - 1] += cur * 3.0d / 16.0d;
                                errxp1[x] += cur * 5.0d / 16.0d;
                                errxp1[x + 1] += cur * 1.0d / 16.0d;
                            }
                            Array.Copy(errxp1, errx, errxp1.Length); Array.Clear(errxp1, 0, errxp1.Length);
                        }
                        for (y = 0; y < YY; y++) {
                            for (x = 1; x <= XX; x++) {
                                col = (x - 1) * 4 + stride * y;
                                err = srcPixels[col + 1] / 255.0d;
                                cur = err + errx[x];
                                if (cur < 0) {
                                    cur = 0;
                                } else if (cur > 1) {
                                    cur = 1;
                                }
                                int b = (byte)((byte)(cur * 255) & 0xc0);
                                cur = err - b / 255.0d;
                                srcPixels[col + 1] = (byte)b;
                                errx[x + 1] += cur * 7.0d / 16.0d;
                                errxp1[x - 1] += cur * 3.0d / 16.0d;
                                errxp1[x] += cur * 5.0d / 16.0d;
                                errxp1[x + 1] += cur * 1.0d / 16.0d;
                            }
                            Array.Copy(errxp1, errx, errxp1.Length); Array.Clear(errxp1, 0, errxp1.Length);
                        }
                        for (y = 0; y < YY; y++) {
                            for (x = 1; x <= XX; x++) {
                                col = (x - 1) * 4 + stride * y;
                                err = srcPixels[col + 0] / 255.0d;
                                cur = err + errx[x];
                                if (cur < 0) {
                                    cur = 0;
                                } else if (cur > 1) {
                                    cur = 1;
                                }
                                int b = (byte)((byte)(cur * 255) & 0xc0);
                                cur = err - b / 255.0d;
                                srcPixels[col + 0] = (byte)b;
                                errx[x + 1] += cur * 7.0d / 16.0d;
                                errxp1[x - 1] += cur * 3.0d / 16.0d;
                                errxp1[x] += cur * 5.0d / 16.0d;
                                errxp1[x + 1] += cur * 1.0d / 16.0d;
                            }
                            Array.Copy(errxp1, errx, errxp1.Length); Array.Clear(errxp1, 0, errxp1.Length);
                        }
                    }
                    // Loops use the full bitmap width and height, not XX and YY. Each row is
                    // encoded on its own, from right to left.
                    for (y = 0; y < bmp.Height; y++) {
                        // The rightmost pixel of the row sets the colour of the first run.
                        col = (bmp.Width - 1) * 4 + stride * y;
                        dat = srcPixels[col + 2] << 16;
                        dat |= srcPixels[col + 1] << 8;
                        dat |= srcPixels[col + 0];
                        // The colour is read before masking, so get6bitColor receives the unmasked
                        // value while the preview keeps two bits per channel.
                        srcPixels[col + 2] &= 0xc0;
                        srcPixels[col + 1] &= 0xc0;
                        srcPixels[col + 0] &= 0xc0;
                        bgCol = get6bitColor(dat);
                        // Write position for the first output byte, the last slot of packingDat.
                        // Output grows leftwards from here.
                        count = bmp.Width - 1;
                        nextCol = 0;
                        x = bmp.Width - 2;
                        // Extends the rightmost run leftwards until the colour changes. That whole
                        // run is written as one byte with a count field of 0, however long it is.
                        for (; x >= 0; x--) {
                            col = x * 4 + stride * y;
                            dat = srcPixels[col + 2] << 16;
                            dat |= srcPixels[col + 1] << 8;
                            dat |= srcPixels[col + 0];
                            srcPixels[col + 2] &= 0xc0;
                            srcPixels[col + 1] &= 0xc0;
                            srcPixels[col + 0] &= 0xc0;
                            if (bgCol != (newCol = get6bitColor(dat))) {
                                packingDat[count--] = (byte)bgCol;
                                size++;
                                bgCol = newCol;
                                // The pixel that broke the run begins the next run with length 1.
                                nextCol = 1;
                                break;
                            }
                        }
                        // Skips the pixel already counted in nextCol. If the first loop found no
                        // change, x goes from -1 to -2 and the next loop does not run.
                        x--;
                        for (; x >= 0; x--) {
                            col = x * 4 + stride * y;
                            dat = srcPixels[col + 2] << 16;
                            dat |= srcPixels[col + 1] << 8;
                            dat |= srcPixels[col + 0];
                            srcPixels[col + 2] &= 0xc0;
                            srcPixels[col + 1] &= 0xc0;
                            srcPixels[col + 0] &= 0xc0;
                            if (bgCol == (newCol = get6bitColor(dat))) {
                                // Runs are capped at three pixels, the largest count the top two
                                // bits can hold. Tracing from nextCol 1, the third equal pixel
                                // raises it to 3, and a fourth equal pixel flushes a full run
                                // (0xC0 | colour) and starts again at 1.
                                if (nextCol++ >= 3) {
                                    packingDat[count--] = (byte)(0xC0 | bgCol);
                                    size++;
                                    nextCol = 1;
                                }
                            } else {
                                // On a colour change, the finished run is stored with its length
                                // in the top two bits and the colour below.
                                packingDat[count--] = (byte)(nextCol << 6 | bgCol);
                                size++;
                                nextCol = 1;
                                bgCol = newCol;
                            }
                        }
                        // Stores the leftmost run. If the whole row is one colour, nextCol is
                        // still 0, so the row becomes a single byte with a zero count. For the row
                        // A A B B B B this gives the bytes 0x80 | A and then B.
                        packingDat[count] = (byte)(nextCol << 6 | bgCol);
                        size++;
                        try {
                            // The row's bytes sit at packingDat[count..Width-1] and are already in
                            // left-to-right order, so they are copied out unchanged.
                            Array.Copy(packingDat, count, memoryImage, memoryAddress, bmp.Width - count);
                            memoryAddress += bmp.Width - count;
                        } catch (ArgumentException) {
                            ;
                        }
                    }
                    break;
                case JaltaNex.GTModule.imageFormat.Color12Bit:
                    // Two bytes per pixel.
                    size = bmp.Width * bmp.Height * 2;
                    try {
                        for (y = 0; y < YY; y++) {
                            for (x = 0; x < XX; x++) {
                                col = x * 4 + stride * y;
                                dat = srcPixels[col + 2] << 16;
                                dat |= srcPixels[col + 1] << 8;
                                dat |= srcPixels[col + 0];
                                // Keeps the top four bits of each channel and packs them as 0xBGR:
                                // red goes to bits 3..0, green to bits 7..4 and blue to bits
                                // 11..8. For 0xFF8000 this gives 0x08F.
                                dat = (dat & 0xf00000) >> 20 | (dat & 0xf000) >> 8 | (dat & 0xF0) << 4;
                                // High byte first; 0x08F is written as 0x00, 0x8F.
                                memoryImage[memoryAddress++] = (byte)(dat >> 8);
                                memoryImage[memoryAddress++] = (byte)dat;
                                // The preview keeps the same four bits per channel.
                                srcPixels[col + 2] &= 0xf0;
                                srcPixels[col + 1] &= 0xf0;
                                srcPixels[col + 0] &= 0xf0;
                            }
                        }
                    } catch (IndexOutOfRangeException) {
                        ;
                    }
                    break;
                case JaltaNex.GTModule.imageFormat.Color12BitDither:
                    // Same three-pass dithering as the 6-bit case, but each channel keeps four
                    // bits.
                    size = bmp.Width * bmp.Height * 2;
                    errx = new double[XX + 2];
                    errxp1 = new double[XX + 2];
                    for (y = 0; y < YY; y++) {
                        for (x = 1; x <= XX; x++) {
                            col = (x - 1) * 4 + stride * y;
                            err = srcPixels[col + 2] / 255.0d;
                            cur = err + errx[x];
                            if (cur < 0) {
                                cur = 0;
                            } else if (cur > 1) {
                                cur = 1;
                            }
                            // Masking with 0xF0 allows 16 levels per channel. For example, cur 0.5
                            // gives 127, which masks to 112.
                            int b = (byte)((byte)(cur * 255) & 0xf0);
                            cur = err - b / 255.0d;
                            srcPixels[col + 2] = (byte)b;
                            errx[x + 1] += cur * 7.0d / 16.0d;
                            errxp1[x - 1] += cur * 3.0d / 16.0d;
                            errxp1[x] += cur * 5.0d / 16.0d;
                            errxp1[x + 1] += cur * 1.0d / 16.0d;
                        }
                        Array.Copy(errxp1, errx, errxp1.Length); Array.Clear(errxp1, 0, errxp1.Length);
                    }
                    for (y = 0; y < YY; y++) {
                        for (x = 1; x <= XX; x++) {
                            col = (x - 1) * 4 + stride * y;
                            err = srcPixels[col + 1] / 255.0d;
                            cur = err + errx[x];
                            if (cur < 0) {
                                cur = 0;
                            } else if (cur > 1) {
                                cur = 1;
                            }
                            int b = (byte)((byte)(cur * 255) & 0xf0);
                            cur = err - b / 255.0d;
                            srcPixels[col + 1] = (byte)b;
                            errx[x + 1] += cur * 7.0d / 16.0d;
                            errxp1[x - 1] += cur * 3.0d / 16.0d;
                            errxp1[x] += cur * 5.0d / 16.0d;
                            errxp1[x + 1] += cur * 1.0d / 16.0d;
                        }
                        Array.Copy(errxp1, errx, errxp1.Length); Array.Clear(errxp1, 0, errxp1.Length);
                    }
                    for (y = 0; y < YY; y++) {
                        for (x = 1; x <= XX; x++) {
                            col = (x - 1) * 4 + stride * y;
                            err = srcPixels[col + 0] / 255.0d;
                            cur = err + errx[x];
                            if (cur < 0) {
                                cur = 0;
                            } else if (cur > 1) {
                                cur = 1;
                            }
                            int b = (byte)((byte)(cur * 255) & 0xf0);
                            cur = err - b / 255.0d;
                            srcPixels[col + 0] = (byte)b;
                            errx[x + 1] += cur * 7.0d / 16.0d;
                            errxp1[x - 1] += cur * 3.0d / 16.0d;
                            errxp1[x] += cur * 5.0d / 16.0d;
                            errxp1[x + 1] += cur * 1.0d / 16.0d;
                        }
                        Array.Copy(errxp1, errx, errxp1.Length); Array.Clear(errxp1, 0, errxp1.Length);
                    }
                    // Encodes the dithered pixels with the same 12-bit layout as the plain case.
                    try {
                        for (y = 0; y < YY; y++) {
                            for (x = 0; x < XX; x++) {
                                col = x * 4 + stride * y;
                                dat = srcPixels[col + 2] << 16;
                                dat |= srcPixels[col + 1] << 8;
                                dat |= srcPixels[col + 0];
                                dat = (dat & 0xf00000) >> 20 | (dat & 0xf000) >> 8 | (dat & 0xF0) << 4;
                                memoryImage[memoryAddress++] = (byte)(dat >> 8);
                                memoryImage[memoryAddress++] = (byte)dat;
                                srcPixels[col + 2] &= 0xf0;
                                srcPixels[col + 1] &= 0xf0;
                                srcPixels[col + 0] &= 0xf0;
                            }
                        }
                    } catch (IndexOutOfRangeException) {
                        ;
                    }
                    break;
                case JaltaNex.GTModule.imageFormat.Color12bitPacked:
                case JaltaNex.GTModule.imageFormat.Color12bitPackedDither:
                    size = 0;
                    // Two bytes per pixel is the most a row can need.
                    packingDat = new byte[bmp.Width * 2];
                    if (format == JaltaNex.GTModule.imageFormat.Color12bitPackedDither) {
                        errx = new double[XX + 2];
                        errxp1 = new double[XX + 2];
                        for (y = 0; y < YY; y++) {
                            for (x = 1; x <= XX; x++) {
                                col = (x - 1) * 4 + stride * y;
                                err = srcPixels[col + 2] / 255.0d;
                                cur = err + errx[x];
                                if (cur < 0) {
                                    cur = 0;
                                } else if (cur > 1) {
                                    cur = 1;
                                }
                                int b = (byte)((byte)(cur * 255) & 0xf0);
                                cur = err - b / 255.0d;
                                srcPixels[col + 2] = (byte)b;
                                errx[x + 1] += cur * 7.0d / 16.0d;
                                errxp1[x - 1] += cur * 3.0d / 16.0d;
                                errxp1[x] += cur * 5.0d / 16.0d;
                                errxp1[x + 1] += cur * 1.0d / 16.0d;
                            }
                            Array.Copy(errxp1, errx, errxp1.Length); Array.Clear(errxp1, 0, errxp1.Length);
                        }
                        for (y = 0; y < YY; y++) {
                            for (x = 1; x <= XX; x++) {
                                col = (x - 1) * 4 + stride * y;
                                err = srcPixels[col + 1] / 255.0d;
                                cur = err + errx[x];
                                if (cur < 0) {
                                    cur = 0;
                                } else if (cur > 1) {
                                    cur = 1;
                                }
                                int b = (byte)((byte)(cur * 255) & 0xf0);
                                cur = err - b / 255.0d;
                                srcPixels[col + 1] = (byte)b;
                                errx[x + 1] += cur * 7.0d / 16.0d;
                                errxp1[x - 1] += cur * 3.0d / 16.0d;
                                errxp1[x] += cur * 5.0d / 16.0d;
                                errxp1[x + 1] += cur * 1.0d / 16.0d;
                            }
                            Array.Copy(errxp1, errx, errxp1.Length); Array.Clear(errxp1, 0, errxp1.Length);
                        }
                        for (y = 0; y < YY; y++) {
                            for (x = 1; x <= XX; x++) {
                                col = (x - 1) * 4 + stride * y;
                                err = srcPixels[col + 0] / 255.0d;
                                cur = err + errx[x];
                                if (cur < 0) {
                                    cur = 0;
                                } else if (cur > 1) {
                                    cur = 1;
                                }
                                int b = (byte)((byte)(cur * 255) & 0xf0);
                                cur = err - b / 255.0d;
                                srcPixels[col + 0] = (byte)b;
                                errx[x + 1] += cur * 7.0d / 16.0d;
                                errxp1[x - 1] += cur * 3.0d / 16.0d;
                                errxp1[x] += cur * 5.0d / 16.0d;
                                errxp1[x + 1] += cur * 1.0d / 16.0d;
                            }
                            Array.Copy(errxp1, errx, errxp1.Length); Array.Clear(errxp1, 0, errxp1.Length);
                        }
                    }
                    // Same right-to-left run-length scheme as the packed 6-bit case, with two
                    // bytes per run.
                    for (y = 0; y < bmp.Height; y++) {
                        col = (bmp.Width - 1) * 4 + stride * y;
                        dat = srcPixels[col + 2] << 16;
                        dat |= srcPixels[col + 1] << 8;
                        dat |= srcPixels[col + 0];
                        srcPixels[col + 2] &= 0xf0;
                        srcPixels[col + 1] &= 0xf0;
                        srcPixels[col + 0] &= 0xf0;
                        bgCol = get12bitColor(dat);
                        // Starts at the last of Width * 2 slots.
                        count = bmp.Width * 2 - 1;
                        nextCol = 0;
                        x = bmp.Width - 2;
                        for (; x >= 0; x--) {
                            col = x * 4 + stride * y;
                            dat = srcPixels[col + 2] << 16;
                            dat |= srcPixels[col + 1] << 8;
                            dat |= srcPixels[col + 0];
                            srcPixels[col + 2] &= 0xf0;
                            srcPixels[col + 1] &= 0xf0;
                            srcPixels[col + 0] &= 0xf0;
                            if (bgCol != (newCol = get12bitColor(dat))) {
                                // The low byte is written first because output runs backwards, so
                                // in final order each run reads as high byte then low byte. This
                                // first run's high byte has no count bits ORed in.
                                packingDat[count--] = (byte)bgCol;
                                packingDat[count--] = (byte)(bgCol >> 8);
                                size += 2;
                                bgCol = newCol;
                                nextCol = 1;
                                break;
                            }
                        }
                        x--;
                        for (; x >= 0; x--) {
                            col = x * 4 + stride * y;
                            dat = srcPixels[col + 2] << 16;
                            dat |= srcPixels[col + 1] << 8;
                            dat |= srcPixels[col + 0];
                            srcPixels[col + 2] &= 0xf0;
                            srcPixels[col + 1] &= 0xf0;
                            srcPixels[col + 0] &= 0xf0;
                            if (bgCol == (newCol = get12bitColor(dat))) {
                                // Run length sits in the top four bits of the high byte, so a run
                                // is capped at 15 pixels. On the sixteenth equal pixel, a full run
                                // marked 0xF0 is flushed and counting restarts at 1.
                                if (nextCol++ >= 15) {
                                    packingDat[count--] = (byte)bgCol;
                                    packingDat[count--] = (byte)(0xF0 | bgCol >> 8);
                                    size += 2;
                                    nextCol = 1;
                                }
                            } else {
                                packingDat[count--] = (byte)bgCol;
                                // Finished run: the length goes in the top nibble, above bgCol >>
                                // 8, and the low byte of bgCol follows.
                                packingDat[count--] = (byte)(nextCol << 4 | bgCol >> 8);
                                size += 2;
                                nextCol = 1;
                                bgCol = newCol;
                            }
                        }
                        // Leftmost run. A one-colour row again gives a single two-byte run with a
                        // zero count.
                        packingDat[count--] = (byte)bgCol;
                        packingDat[count] = (byte)(nextCol << 4 | bgCol >> 8);
                        size += 2;
                        try {
                            // Copies packingDat[count..Width*2-1] into memoryImage; on failure the
                            // row is dropped but still counted in size.
                            Array.Copy(packingDat, count, memoryImage, memoryAddress, bmp.Width * 2 - count);
                            memoryAddress += bmp.Width * 2 - count;
                        } catch (ArgumentException) {
                            ;
                        }
                    }
                    break;
                case JaltaNex.GTModule.imageFormat.Color16:
                    // Two bytes per pixel.
                    size = bmp.Width * bmp.Height * 2;
                    try {
                        for (y = 0; y < YY; y++) {
                            for (x = 0; x < XX; x++) {
                                col = x * 4 + stride * y;
                                dat = srcPixels[col + 2] << 16;
                                dat |= srcPixels[col + 1] << 8;
                                dat |= srcPixels[col + 0];
                                // The three terms are all the low three bits of byte 0, so the
                                // test holds when those bits are 4 or more. For example, 0x0C has
                                // low bits 4, and 4 * 3 = 12 passes.
                                if ((dat & 0x07) + (dat & 0x07) + (dat & 0x07) >= 12) {
                                    // Keeps five bits per channel, arranged as 0bBBBBBGGGGGRRRRR
                                    // (red in bits 4..0, green in 9..5, blue in 14..10), and sets
                                    // bit 15 when the test passed. Pure red 0xF80000 gives 0x001F
                                    // without the flag.
                                    dat = (dat & 0xf80000) >> 19 | (dat & 0xf800) >> 6 | (dat & 0xF8) << 7 | 0x8000;
                                    srcPixels[col + 2] &= 0xf8;
                                    srcPixels[col + 1] &= 0xf8;
                                    srcPixels[col + 0] &= 0xf8;
                                    // When the flag is set, the preview raises each 5-bit level by
                                    // 4. 0xF8 + 4 is 0xFC, so the byte cannot overflow.
                                    srcPixels[col + 2] += 4;
                                    srcPixels[col + 1] += 4;
                                    srcPixels[col + 0] += 4;
                                } else {
                                    dat = (dat & 0xf80000) >> 19 | (dat & 0xf800) >> 6 | (dat & 0xF8) << 7;
                                    srcPixels[col + 2] &= 0xf8;
                                    srcPixels[col + 1] &= 0xf8;
                                    srcPixels[col + 0] &= 0xf8;
                                }
                                // Big-endian: 0x001F is written as 0x00, 0x1F.
                                memoryImage[memoryAddress++] = (byte)(dat >> 8);
                                memoryImage[memoryAddress++] = (byte)dat;
                            }
                        }
                    } catch (IndexOutOfRangeException) {
                        ;
                    }
                    break;
                case JaltaNex.GTModule.imageFormat.Color16HS:
                    // Identical to Color16 except for the byte order at the end.
                    size = bmp.Width * bmp.Height * 2;
                    try {
                        for (y = 0; y < YY; y++) {
                            for (x = 0; x < XX; x++) {
                                col = x * 4 + stride * y;
                                dat = srcPixels[col + 2] << 16;
                                dat |= srcPixels[col + 1] << 8;
                                dat |= srcPixels[col + 0];
                                if ((dat & 0x07) + (dat & 0x07) + (dat & 0x07) >= 12) {
                                    dat = (dat & 0xf80000) >> 19 | (dat & 0xf800) >> 6 | (dat & 0xF8) << 7 | 0x8000;
                                    srcPixels[col + 2] &= 0xf8;
                                    srcPixels[col + 1] &= 0xf8;
                                    srcPixels[col + 0] &= 0xf8;
                                    srcPixels[col + 2] += 4;
                                    srcPixels[col + 1] += 4;
                                    srcPixels[col + 0] += 4;
                                } else {
                                    dat = (dat & 0xf80000) >> 19 | (dat & 0xf800) >> 6 | (dat & 0xF8) << 7;
                                    srcPixels[col + 2] &= 0xf8;
                                    srcPixels[col + 1] &= 0xf8;
                                    srcPixels[col + 0] &= 0xf8;
                                }
                                // Low byte first: 0x001F is written as 0x1F, 0x00.
                                memoryImage[memoryAddress++] = (byte)dat;
                                memoryImage[memoryAddress++] = (byte)(dat >> 8);
                            }
                        }
                    } catch (IndexOutOfRangeException) {
                        ;
                    }
                    break;
                case JaltaNex.GTModule.imageFormat.Color16Dither:
                    // Three dithering passes keep five bits per channel before the encode pass.
                    size = bmp.Width * bmp.Height * 2;
                    errx = new double[XX + 2];
                    errxp1 = new double[XX + 2];
                    for (y = 0; y < YY; y++) {
                        for (x = 1; x <= XX; x++) {
                            col = (x - 1) * 4 + stride * y;
                            err = srcPixels[col + 2] / 255.0d;
                            cur = err + errx[x];
                            if (cur < 0) {
                                cur = 0;
                            } else if (cur > 1) {
                                cur = 1;
                            }
                            // Masking with 0xF8 allows 32 levels per channel, in steps of 8.
                            int b = (byte)((byte)(cur * 255) & 0xf8);
                            cur = err - b / 255.0d;
                            srcPixels[col + 2] = (byte)b;
                            errx[x + 1] += cur * 7.0d / 16.0d;
                            errxp1[x - 1] += cur * 3.0d / 16.0d;
                            errxp1[x] += cur * 5.0d / 16.0d;
                            errxp1[x + 1] += cur * 1.0d / 16.0d;
                        }
                        Array.Copy(errxp1, errx, errxp1.Length); Array.Clear(errxp1, 0, errxp1.Length);
                    }
                    for (y = 0; y < YY; y++) {
                        for (x = 1; x <= XX; x++) {
                            col = (x - 1) * 4 + stride * y;
                            err = srcPixels[col + 1] / 255.0d;
                            cur = err + errx[x];
                            if (cur < 0) {
                                cur = 0;
                            } else if (cur > 1) {
                                cur = 1;
                            }
                            int b = (byte)((byte)(cur * 255) & 0xf8);
                            cur = err - b / 255.0d;
                            srcPixels[col + 1] = (byte)b;
                            errx[x + 1] += cur * 7.0d / 16.0d;
                            errxp1[x - 1] += cur * 3.0d / 16.0d;
                            errxp1[x] += cur * 5.0d / 16.0d;
                            errxp1[x + 1] += cur * 1.0d / 16.0d;
                        }
                        Array.Copy(errxp1, errx, errxp1.Length); Array.Clear(errxp1, 0, errxp1.Length);
                    }
                    for (y = 0; y < YY; y++) {
                        for (x = 1; x <= XX; x++) {
                            col = (x - 1) * 4 + stride * y;
                            err = srcPixels[col + 0] / 255.0d;
                            cur = err + errx[x];
                            if (cur < 0) {
                                cur = 0;
                            } else if (cur > 1) {
                                cur = 1;
                            }
                            int b = (byte)((byte)(cur * 255) & 0xf8);
                            cur = err - b / 255.0d;
                            srcPixels[col + 0] = (byte)b;
                            errx[x + 1] += cur * 7.0d / 16.0d;
                            errxp1[x - 1] += cur * 3.0d / 16.0d;
                            errxp1[x] += cur * 5.0d / 16.0d;
                            errxp1[x + 1] += cur * 1.0d / 16.0d;
                        }
                        Array.Copy(errxp1, errx, errxp1.Length); Array.Clear(errxp1, 0, errxp1.Length);
                    }
                    try {
                        for (y = 0; y < YY; y++) {
                            for (x = 0; x < XX; x++) {
                                col = x * 4 + stride * y;
                                dat = srcPixels[col + 2] << 16;
                                dat |= srcPixels[col + 1] << 8;
                                dat |= srcPixels[col + 0];
                                // After the dither passes every byte 0 has its low three bits
                                // clear, so this branch is not taken and bit 15 stays clear.
                                if ((dat & 0x07) + (dat & 0x07) + (dat & 0x07) >= 12) {
                                    dat = (dat & 0xf80000) >> 19 | (dat & 0xf800) >> 6 | (dat & 0xF8) << 7 | 0x8000;
                                    srcPixels[col + 2] &= 0xf8;
                                    srcPixels[col + 1] &= 0xf8;
                                    srcPixels[col + 0] &= 0xf8;
                                    srcPixels[col + 2] += 4;
                                    srcPixels[col + 1] += 4;
                                    srcPixels[col + 0] += 4;
                                } else {
                                    dat = (dat & 0xf80000) >> 19 | (dat & 0xf800) >> 6 | (dat & 0xF8) << 7;
                                    srcPixels[col + 2] &= 0xf8;
                                    srcPixels[col + 1] &= 0xf8;
                                    srcPixels[col + 0] &= 0xf8;
                                }
                                // Same big-endian order as Color16.
                                memoryImage[memoryAddress++] = (byte)(dat >> 8);
                                memoryImage[memoryAddress++] = (byte)dat;
                            }
                        }
                    } catch (IndexOutOfRangeException) {
                        ;
                    }
                    break;
                case JaltaNex.GTModule.imageFormat.Color16HSDither:
                    // Same dithering and packing as Color16Dither; only the byte order of the
                    // output differs.
                    size = bmp.Width * bmp.Height * 2;
                    errx = new double[XX + 2];
                    errxp1 = new double[XX + 2];
                    for (y = 0; y < YY; y++) {
                        for (x = 1; x <= XX; x++) {
                            col = (x - 1) * 4 + stride * y;
                            err = srcPixels[col + 2] / 255.0d;
                            cur = err + errx[x];
                            if (cur < 0) {
                                cur = 0;
                            } else if (cur > 1) {
                                cur = 1;
                            }
                            int b = (byte)((byte)(cur * 255) & 0xf8);
                            cur = err - b / 255.0d;
                            srcPixels[col + 2] = (byte)b;
                            errx[x + 1] += cur * 7.0d / 16.0d;
                            errxp1[x - 1] += cur * 3.0d / 16.0d;
                            errxp1[x] += cur * 5.0d / 16.0d;
                            errxp1[x + 1] += cur * 1.0d / 16.0d;
                        }
                        Array.Copy(errxp1, errx, errxp1.Length); Array.Clear(errxp1, 0, errxp1.Length);
                    }
                    for (y = 0; y < YY; y++) {
                        for (x = 1; x <= XX; x++) {
                            col = (x - 1) * 4 + stride * y;
                            err = srcPixels[col + 1] / 255.0d;
                            cur = err + errx[x];
                            if (cur < 0) {
                                cur = 0;
                            } else if (cur > 1) {
                                cur = 1;
                            }
                            int b = (byte)((byte)(cur * 255) & 0xf8);
                            cur = err - b / 255.0d;
                            srcPixels[col + 1] = (byte)b;
                            errx[x + 1] += cur * 7.0d / 16.0d;
                            errxp1[x - 1] += cur * 3.0d / 16.0d;
                            errxp1[x] += cur * 5.0d / 16.0d;
                            errxp1[x + 1] += cur * 1.0d / 16.0d;
                        }
                        Array.Copy(errxp1, errx, errxp1.Length); Array.Clear(errxp1, 0, errxp1.Length);
                    }
                    for (y = 0; y < YY; y++) {
                        for (x = 1; x <= XX; x++) {
                            col = (x - 1) * 4 + stride * y;
                            err = srcPixels[col + 0] / 255.0d;
                            cur = err + errx[x];
                            if (cur < 0) {
                                cur = 0;
                            } else if (cur > 1) {
                                cur = 1;
                            }
                            int b = (byte)((byte)(cur * 255) & 0xf8);
                            cur = err - b / 255.0d;
                            srcPixels[col + 0] = (byte)b;
                            errx[x + 1] += cur * 7.0d / 16.0d;
                            errxp1[x - 1] += cur * 3.0d / 16.0d;
                            errxp1[x] += cur * 5.0d / 16.0d;
                            errxp1[x + 1] += cur * 1.0d / 16.0d;
                        }
                        Array.Copy(errxp1, errx, errxp1.Length); Array.Clear(errxp1, 0, errxp1.Length);
                    }
                    try {
                        for (y = 0; y < YY; y++) {
                            for (x = 0; x < XX; x++) {
                                col = x * 4 + stride * y;
                                dat = srcPixels[col + 2] << 16;
                                dat |= srcPixels[col + 1] << 8;
                                dat |= srcPixels[col + 0];
                                if ((dat & 0x07) + (dat & 0x07) + (dat & 0x07) >= 12) {
                                    dat = (dat & 0xf80000) >> 19 | (dat & 0xf800) >> 6 | (dat & 0xF8) << 7 | 0x8000;
                                    srcPixels[col + 2] &= 0xf8;
                                    srcPixels[col + 1] &= 0xf8;
                                    srcPixels[col + 0] &= 0xf8;
                                    srcPixels[col + 2] += 4;
                                    srcPixels[col + 1] += 4;
                                    srcPixels[col + 0] += 4;
                                } else {
                                    dat = (dat & 0xf80000) >> 19 | (dat & 0xf800) >> 6 | (dat & 0xF8) << 7;
                                    srcPixels[col + 2] &= 0xf8;
                                    srcPixels[col + 1] &= 0xf8;
                                    srcPixels[col + 0] &= 0xf8;
                                }
                                // Low byte first, as in Color16HS.
                                memoryImage[memoryAddress++] = (byte)dat;
                                memoryImage[memoryAddress++] = (byte)(dat >> 8);
                            }
                        }
                    } catch (IndexOutOfRangeException) {
                        ;
                    }
                    break;
                case JaltaNex.GTModule.imageFormat.Color24:
                    // Three bytes per pixel, copied without quantising and without touching the
                    // preview.
                    size = bmp.Width * bmp.Height * 3;
                    try {
                        for (y = 0; y < YY; y++) {
                            for (x = 0; x < XX; x++) {
                                col = x * 4 + stride * y;
                                // Bytes are written in buffer order 0, 1, 2; that is blue, green,
                                // red in 0xRRGGBB terms. Byte 3 is dropped.
                                memoryImage[memoryAddress++] = srcPixels[col + 0];
                                memoryImage[memoryAddress++] = srcPixels[col + 1];
                                memoryImage[memoryAddress++] = srcPixels[col + 2];
                            }
                        }
                    } catch (IndexOutOfRangeException) {
                        ;
                    }
                    break;
                case JaltaNex.GTModule.imageFormat.BMPFileFormat:
                    // Text after the last dot, lowercased. A path with no dot gives LastIndexOf
                    // -1, so the whole path is compared.
                    String strextname = path.Substring(path.LastIndexOf(".") + 1).ToLower();
                    if (strextname == "bmp") {
                        try {
                            using (FileStream bmpFile = new FileStream(path, FileMode.Open, FileAccess.Read)) {
                                // The returned size is the file's byte length, even when the read
                                // below does not complete.
                                size = (int)bmpFile.Length;
                                try {
                                    // Copies the file unchanged into memoryImage at memoryAddress;
                                    // the pixel buffer is not used.
                                    bmpFile.Read(memoryImage, memoryAddress, size);
                                    memoryAddress += size;
                                } catch (ArgumentException) {
                                    ;
                                }
                            }
                        } catch (FileNotFoundException) {
                            // Only a missing file is reported here; size is reset so nothing is
                            // counted.
                            MessageBox.Show("Fail to open:" + path, "GT Packer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            size = 0;
                        }
                    } else {
                        // An empty path counts as no file chosen and is not reported, but still
                        // gives size 0.
                        if (path != "") {
                            MessageBox.Show("File is not BMP:" + path, "GT Packer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        size = 0;
                    }
                    break;
                case JaltaNex.GTModule.imageFormat.Color24Packed:
                    size = 0;
                    // Each run takes four bytes, so Width * 4 covers a row where every pixel
                    // differs.
                    packingDat = new byte[bmp.Width * 4];
                    for (y = 0; y < bmp.Height; y++) {
                        // Pixels are compared as full 24-bit values, with no quantising, so only
                        // exactly equal colours share a run.
                        col = (bmp.Width - 1) * 4 + stride * y;
                        dat = srcPixels[col + 2] << 16;
                        dat |= srcPixels[col + 1] << 8;
                        dat |= srcPixels[col + 0];
                        int bgx = dat;
                        // Write position starts at the last of Width * 4 slots.
                        count = bmp.Width * 4 - 1;
                        nextCol = 0;
                        x = bmp.Width - 2;
                        for (; x >= 0; x--) {
                            col = x * 4 + stride * y;
                            dat = srcPixels[col + 2] << 16;
                            dat |= srcPixels[col + 1] << 8;
                            dat |= srcPixels[col + 0];
                            if (bgx != dat) {
                                // Written backwards as red, green, blue, count, so in final order
                                // a run reads count, byte 0, byte 1, byte 2. This first run,
                                // covering the right end of the row, carries a count of 0.
                                packingDat[count--] = (byte)(bgx >> 16);
                                packingDat[count--] = (byte)(bgx >> 8);
                                packingDat[count--] = (byte)bgx;
                                packingDat[count--] = 0;
                                size += 4;
                                bgx = dat;
                                nextCol = 1;
                                break;
                            }
                        }
                        x--;
                        for (; x >= 0; x--) {
                            col = x * 4 + stride * y;
                            dat = srcPixels[col + 2] << 16;
                            dat |= srcPixels[col + 1] << 8;
                            dat |= srcPixels[col + 0];
                            if (bgx == dat) {
                                // The count byte caps a run at 255 pixels. The 256th equal pixel
                                // flushes a full run with count 255 and restarts at 1.
                                if (nextCol++ >= 255) {
                                    packingDat[count--] = (byte)(bgx >> 16);
                                    packingDat[count--] = (byte)(bgx >> 8);
                                    packingDat[count--] = (byte)bgx;
                                    packingDat[count--] = 255;
                                    size += 4;
                                    nextCol = 1;
                                }
                            } else {
                                // On a colour change, the finished run is stored with its exact
                                // length.
                                packingDat[count--] = (byte)(bgx >> 16);
                                packingDat[count--] = (byte)(bgx >> 8);
                                packingDat[count--] = (byte)bgx;
                                packingDat[count--] = (byte)(nextCol);
                                size += 4;
                                nextCol = 1;
                                bgx = dat;
                            }
                        }
                        // Leftmost run. For a row X Y Y, the output is count 1 with X's bytes,
                        // then count 0 with Y's bytes.
                        packingDat[count--] = (byte)(bgx >> 16);
                        packingDat[count--] = (byte)(bgx >> 8);
                        packingDat[count--] = (byte)bgx;
                        packingDat[count] = (byte)(nextCol);
                        size += 4;
                        try {
                            // Copies packingDat[count..Width*4-1]. If memoryImage lacks room the
                            // row is skipped, though size still counts it.
                            Array.Copy(packingDat, count, memoryImage, memoryAddress, bmp.Width * 4 - count);
                            memoryAddress += bmp.Width * 4 - count;
                        } catch (ArgumentException) {
                            ;
                        }
                    }
                    break;
            }
            // For fixed formats this is the nominal size from the bitmap dimensions, which can
            // differ from the bytes written when XX, YY or the buffers are smaller.
            return size;
        }
    }
}
