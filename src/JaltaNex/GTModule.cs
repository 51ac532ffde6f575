/*
 * Describes one display module model and turns display operations into raw command byte arrays.
 * The constructor or setName parses a part-number string into a resolution. For four known models
 * it also fills memory sizes, page sizes, pixel pitch and native color format, and it resets the
 * 64-slot memSw table. Every builder method allocates a fresh array, sets its out count to that
 * array's length and writes the bytes in order, so callers can send or append them directly.
 * Multi-byte numbers always go out lowest byte first. Of the builders, only
 * RealtimeBitImageDsiplay reads instance state, taking its format byte from colorDepth.
 */
using System;
using System.Drawing;
namespace JaltaNex
{
    /// <summary>
    /// Binary serialization stores every field, the private Name and _Series included, so renaming
    /// or retyping fields changes the serialized form.
    /// </summary>
    [Serializable()]
    public class GTModule
    {
        /// <summary>
        /// Horizontal pixel count, parsed from the digits between the two-letter prefix and the
        /// first uppercase X.
        /// </summary>
        public int X;
        /// <summary>
        /// Vertical pixel count, parsed from the three or four characters after the first uppercase
        /// X.
        /// </summary>
        public int Y;
        /// <summary>
        /// 24 or 16 for the known models and left as it was for unknown ones; setResolution also
        /// rewrites it, and RealtimeBitImageDsiplay picks its format byte from it.
        /// </summary>
        public int colorDepth;
        /// <summary>
        /// Set to 4096 for every known model.
        /// </summary>
        public int Capacity_ImageRam;
        public int Capacity_FROM1;
        public int Capacity_FROM2;
        /// <summary>
        /// For each known model this equals FROM2_NumberOfPageForNormalUse times FROM2_PageSize,
        /// e.g. 1004 × 131072 = 131596288 or 1792 × 131072 = 234881024; Capacity_FROM2 is copied
        /// from it.
        /// </summary>
        public int FROM2Capacity;
        public int Capacity_GPRAM;
        /// <summary>
        /// 64 × 1024 = 65536, the same as GPFROM_NumberOfPageForNormalUse (16) times
        /// GPFROM_PageSize (4096).
        /// </summary>
        public int Capacity_GPROM;
        public int FROM1_PageSize;
        public int FROM2_PageSize;
        public int GPFROM_PageSize;
        public int FROM2_NumberOfPageForNormalUse;
        public int GPFROM_NumberOfPageForNormalUse;
        /// <summary>
        /// Upper-cased part number for known models, otherwise Undefined_Part_number; only
        /// setParameters assigns it.
        /// </summary>
        private string Name;
        /// <summary>
        /// Equal on both axes for three models; only GT800X480A-C903PA has different X and Y pitch.
        /// </summary>
        public float pixPitchX;
        public float pixPitchY;
        /// <summary>
        /// Color24 for the two 480X272 parts and Color16HS for the two 800X480 parts.
        /// </summary>
        public imageFormat NativeColorFormat;
        /// <summary>
        /// 64 entries, each set to -1 on every parse of a part number.
        /// </summary>
        public int[] memSw;

        /// <summary>
        /// Two-letter prefix of the part number; the initializer value is replaced as soon as the
        /// constructor calls setParameters.
        /// </summary>
        string _Series = "GT";
        /// <summary>
        /// Parses at once: a null string, one shorter than two characters, one without an uppercase
        /// X, or non-digit width text throws from Substring or int.Parse.
        /// </summary>
        public GTModule(string series)
        {
            setParameters(series);
        }
        /// <summary>
        /// Re-runs the whole parse, so X, Y, capacities, pitch, format and memSw can all change,
        /// not only Name.
        /// </summary>
        public void setName(string _name)
        {
            setParameters(_name);

        }
        /// <summary>
        /// Splits the part number by position, then sets model constants through an exact,
        /// case-insensitive match on the whole string.
        /// </summary>
        private void setParameters(string series)
        {
            _Series = series.Substring(0, 2);
            // Example: GT800X480A-C903P has X at index 5, so Substring(2, 3) gives 800.
            X = int.Parse(series.Substring(2, series.IndexOf("X")-2));
            // Tries four height characters first; for GT800X480A-C903P the text 480A fails to
            // parse, so the catch retries with three and gets 480. If fewer than four characters
            // follow the X, Substring throws and the catch also retries.
            try
            {
                Y = int.Parse(series.Substring(series.IndexOf("X") + 1, 4));
            }
            catch
            {
                Y = int.Parse(series.Substring(series.IndexOf("X") + 1, 3));
            }
            // A new array on every parse, so earlier memSw values are discarded.
            memSw = new int[64];
            for (int i = 0; i < 64; i++)
                memSw[i] = -1;
            // Upper-casing makes this match case-insensitive, although the X lookup above still
            // needs an uppercase X.
            switch (series.ToUpper())
            {
                // The two 480X272 parts differ only in FROM2 capacity and FROM2 page count.
                case "GT480X272C-C900":
                    colorDepth = 24;
                    FROM2Capacity = 131596288;
                    Capacity_ImageRam = 4096;
                    Capacity_FROM1 = 2 * 1024 * 1024;
                    Capacity_FROM2 = FROM2Capacity;
                    Capacity_GPRAM = 1 * 1024;
                    Capacity_GPROM = 64 * 1024;
                    FROM1_PageSize = 128 * 1024;
                    FROM2_PageSize = 128 * 1024;
                    GPFROM_PageSize = 4 * 1024;
                    GPFROM_NumberOfPageForNormalUse = 16;
                    FROM2_NumberOfPageForNormalUse = 1004;
                    pixPitchX = 0.198f;
                    pixPitchY = 0.198f;
                    Name = series.ToUpper();
                    NativeColorFormat = imageFormat.Color24;
                    break;
                case "GT480X272A-C903PA":
                    colorDepth = 24;
                    FROM2Capacity = 234881024;
                    Capacity_ImageRam = 4096;
                    Capacity_FROM1 = 2 * 1024 * 1024;
                    Capacity_FROM2 = FROM2Capacity;
                    Capacity_GPRAM = 1 * 1024;
                    Capacity_GPROM = 64 * 1024;
                    GPFROM_NumberOfPageForNormalUse = 16;
                    FROM2_NumberOfPageForNormalUse = 1792;
                    FROM1_PageSize = 128 * 1024;
                    FROM2_PageSize = 128 * 1024;
                    GPFROM_PageSize = 4 * 1024;
                    pixPitchX = 0.198f;
                    pixPitchY = 0.198f;
                    Name = series.ToUpper();
                    NativeColorFormat = imageFormat.Color24;
                    break;

                // The two 800X480 parts share every value except pixel pitch.
                case "GT800X480A-C903P":
                    colorDepth = 16;
                    FROM2Capacity = 234881024;
                    Capacity_ImageRam = 4096;
                    Capacity_FROM1 = 2 * 1024 * 1024;
                    Capacity_FROM2 = FROM2Capacity;
                    Capacity_GPRAM = 1 * 1024;
                    Capacity_GPROM = 64 * 1024;
                    GPFROM_NumberOfPageForNormalUse = 16;
                    FROM2_NumberOfPageForNormalUse = 1792;
                    FROM1_PageSize = 128 * 1024;
                    FROM2_PageSize = 128 * 1024;
                    GPFROM_PageSize = 4 * 1024;
                    pixPitchX = 0.19f;
                    pixPitchY = 0.19f;
                    Name = series.ToUpper();
                    NativeColorFormat = imageFormat.Color16HS;
                    break;
                case "GT800X480A-C903PA":
                    colorDepth = 16;
                    FROM2Capacity = 234881024;
                    Capacity_ImageRam = 4096;
                    Capacity_FROM1 = 2 * 1024 * 1024;
                    Capacity_FROM2 = FROM2Capacity;
                    Capacity_GPRAM = 1 * 1024;
                    Capacity_GPROM = 64 * 1024;
                    GPFROM_NumberOfPageForNormalUse = 16;
                    FROM2_NumberOfPageForNormalUse = 1792;
                    FROM1_PageSize = 128 * 1024;
                    FROM2_PageSize = 128 * 1024;
                    GPFROM_PageSize = 4 * 1024;
                    pixPitchX = 0.1926f;
                    pixPitchY = 0.179f;
                    Name = series.ToUpper();
                    NativeColorFormat = imageFormat.Color16HS;
                    break;

                // Unknown models get only the placeholder name: colorDepth, capacities, pitch and
                // format keep earlier or default values, while X, Y and memSw are still refreshed.
                default:
                    Name = "Undefined_Part_number";
                    break;
            }
        }
        /// <summary>
        /// Exactly 800X480 gives colorDepth 16 and any other string, even one without X, gives 24.
        /// X and Y change only when an X appears after index 0, and non-digit parts make int.Parse
        /// throw.
        /// </summary>
        public void setResolution(string Resol)
        {
            int pos = Resol.IndexOf("X");
            if (pos > 0)
            {
                X = int.Parse(Resol.Substring(0, pos));
                Y = int.Parse(Resol.Substring(pos + 1));
            }
            if (Resol == "800X480")
            {
                colorDepth = 16;
            }
            else
            {
                colorDepth = 24;
            }
        }
        /// <summary>
        /// Builds the WIDTHXHEIGHT text from the current X and Y, e.g. 480 and 272 give 480X272,
        /// the same form setResolution parses.
        /// </summary>
        public string getResolution(string Resol)
        {
            string res = X.ToString();
            res += "X";
            res += Y.ToString();
            return res;
        }
        /// <summary>
        /// Matches exact, case-sensitive member names; unknown names, differently cased names and
        /// Dither all fall to UseDefalt.
        /// </summary>
        public imageFormat getImageFormat(string formatCode)
        {
            switch (formatCode)
            {
                case "UseDefalt":
                    return imageFormat.UseDefalt;
                case "NativeFormat":
                    return imageFormat.NativeFormat;
                case "Monochrome":
                    return imageFormat.Monochrome;
                case "Color6bit":
                    return imageFormat.Color6bit;
                case "Color12Bit":
                    return imageFormat.Color12Bit;
                case "Color16":
                    return imageFormat.Color16;
                case "Color16HS":
                    return imageFormat.Color16HS;
                case "Color24":
                    return imageFormat.Color24;
                case "BMPFileFormat":
                    return imageFormat.BMPFileFormat;
                case "Color6bitPacked":
                    return imageFormat.Color6bitPacked;
                case "Color12bitPacked":
                    return imageFormat.Color12bitPacked;
                case "Color24Packed":
                    return imageFormat.Color24Packed;
                case "MonochromePacked":
                    return imageFormat.MonochromePacked;
                case "MonochromeDither":
                    return imageFormat.MonochromeDither;
                case "MonochromePackedDither":
                    return imageFormat.MonochromePackedDither;
                case "Color6bitDither":
                    return imageFormat.Color6bitDither;
                case "Color12BitDither":
                    return imageFormat.Color12BitDither;
                case "Color16Dither":
                    return imageFormat.Color16Dither;
                case "Color16HSDither":
                    return imageFormat.Color16HSDither;
                case "Color6bitPackedDither":
                    return imageFormat.Color6bitPackedDither;
                case "Color12bitPackedDither":
                    return imageFormat.Color12bitPackedDither;
                default:
                    return imageFormat.UseDefalt;
            }
        }
        /// <summary>
        /// The last byte is the package number cast to byte, so only its low eight bits are sent.
        /// </summary>
        public byte[] TouchSettingPackageDataStoreHeader(int a, out int byteCount)
        {
            byteCount = 5;
            byte[] b = new byte[byteCount];
            int c = 0;
            b[c++] = 0x1f;
            b[c++] = 0x28;
            b[c++] = 0x65;
            b[c++] = 0x1c;
            b[c++] = (byte)a;
            return b;
        }
        /// <summary>
        /// Same five-byte layout as the store header with a different four-byte prefix; a keeps
        /// only its low byte.
        /// </summary>
        public byte[] TouchSettingPackageSelection(int a, out int byteCount)
        {
            byteCount = 5;
            byte[] b = new byte[byteCount];
            int c = 0;
            b[c++] = 0x1f;
            b[c++] = 0x4b;
            b[c++] = 0x70;
            b[c++] = 0x10;
            b[c++] = (byte)a;
            return b;
        }

        /// <summary>
        /// Address and size follow as four bytes each, lowest first; e.g. size 0x00012345 gives 45
        /// 23 01 00.
        /// </summary>
        public byte[] UserFontAddAndSize(int address, int size, out int byteCount)
        {
            byteCount = 12;
            byte[] userFonts = new byte[byteCount];
            int cp = 0;
            userFonts[cp++] = 0x1f;
            userFonts[cp++] = 0x28;
            userFonts[cp++] = 0x67;
            userFonts[cp++] = 0x07;
            userFonts[cp++] = (byte)address;
            userFonts[cp++] = (byte)(address >> 8);
            userFonts[cp++] = (byte)(address >> 16);
            userFonts[cp++] = (byte)(address >> 24);
            userFonts[cp++] = (byte)size;
            userFonts[cp++] = (byte)(size >> 8);
            userFonts[cp++] = (byte)(size >> 16);
            userFonts[cp++] = (byte)(size >> 24);
            return userFonts;

        }
        /// <summary>
        /// Writes 17 or 16, the values of writeMixtureDisplayMode thruWrite and normalWrite, so
        /// this and writeMixtureDisplayModeSet give the same bytes for the same choice.
        /// </summary>
        public byte[] WriteMixtureMode(bool thru, out int byteCount)
        {
            byteCount = 3;
            byte[] d = new byte[byteCount];
            int cp = 0;
            d[cp++] = 0x1f;
            d[cp++] = 0x77;
            if (thru)
            {
                d[cp++] = 17;
            }
            else
            {
                d[cp++] = 16;
            }
            return d;
        }

        /// <summary>
        /// The fifth byte adds the memory code to address bits 24-28, then bits 0-23 follow lowest
        /// first. Example: FROM2 (0x10) with address 0x01020304 gives 11 04 03 02. The byte cast
        /// wraps any sum above 255.
        /// </summary>
        public byte[] downloadedBitImageDisplay(memory mem, int address, int sX, int X, int Y, imageFormat fmt, out int byteCount)
        {
            byteCount = 15;
            byte[] commandString = new byte[byteCount];
            int cp = 0;
            commandString[cp++] = 0x1f;
            commandString[cp++] = 0x28;
            commandString[cp++] = 0x66;
            commandString[cp++] = 0x10;
            commandString[cp++] = (byte)((byte)mem + ((address >> 24) & 0x1f));//addresss
            commandString[cp++] = (byte)(address & 0xff);
            commandString[cp++] = (byte)((address >> 8) & 0xff);
            commandString[cp++] = (byte)((address >> 16) & 0xff);
            // sX, X and Y each go out as two bytes, lowest first; bits from 16 up are dropped.
            commandString[cp++] = (byte)(sX & 0xff);
            commandString[cp++] = (byte)((sX >> 8) & 0xff);
            commandString[cp++] = (byte)(X & 0xff);
            commandString[cp++] = (byte)((X >> 8) & 0xff);
            commandString[cp++] = (byte)(Y & 0xff);
            commandString[cp++] = (byte)((Y >> 8) & 0xff);
            // Only the low byte of the format is sent, e.g. Color16Dither 0x290 goes out as 0x90.
            commandString[cp++] = (byte)fmt;
            return commandString;
        }

        /// <summary>
        /// Addresses a table entry by index instead of a start point; only address bits 24-26 are
        /// added to the memory code here, against bits 24-28 in downloadedBitImageDisplay.
        /// </summary>
        public byte[] packagedDownloadedBitImageDisplay(memory mem, int tableAddress, int indexNumber, imageFormat fmt, out int byteCount)
        {
            byteCount = 7 + 4;
            byte[] a = new byte[byteCount];
            int b = 0;
            a[b++] = 0x1f;
            a[b++] = 0x28;
            a[b++] = 0x66;
            a[b++] = 0x20;
            a[b++] = (byte)((byte)mem + ((tableAddress >> 24) & 0x07));//addresss
            a[b++] = (byte)(tableAddress & 0xff);
            a[b++] = (byte)((tableAddress >> 8) & 0xff);
            a[b++] = (byte)((tableAddress >> 16) & 0xff);
            // The index takes two bytes, lowest first, so values above 65535 wrap.
            a[b++] = (byte)(indexNumber & 0xff);
            a[b++] = (byte)((indexNumber >> 8) & 0xff);
            a[b++] = (byte)fmt;
            return a;
        }

        /// <summary>
        /// Sends the enum value as the third byte, 0x10 or 0x11.
        /// </summary>
        public byte[] writeMixtureDisplayModeSet(writeMixtureDisplayMode mode, out int byteCount)
        {
            byteCount = 3;
            byte[] stream = new byte[byteCount];
            int cp = 0;
            stream[cp++] = 0x1f;
            stream[cp++] = 0x77;
            stream[cp++] = (byte)mode;
            return stream;
        }
        /// <summary>
        /// Single-byte command, the same byte displayClear returns.
        /// </summary>
        public byte[] ClearScreen(out int byteCount)
        {
            byteCount = 1;
            byte[] c = new byte[byteCount];
            int cp = 0;
            c[cp++] = 0x0c;
            return c;
        }
        /// <summary>
        /// Shares the three-byte prefix with memorySwSetting, the setup-mode commands and
        /// DisplayStatusSend; the fourth byte selects the operation and sw is cast to one byte.
        /// </summary>
        public byte[] memorySwDataSend(int sw, out int byteCount)
        {
            byteCount = 5;
            byte[] stream = new byte[byteCount];
            int cp = 0;
            stream[cp++] = 0x1f;
            stream[cp++] = 0x28;
            stream[cp++] = 0x65;
            stream[cp++] = 0x04;
            stream[cp++] = (byte)sw;
            return stream;
        }
        /// <summary>
        /// Switch number and value take one byte each, so values outside 0-255 wrap.
        /// </summary>
        public byte[] memorySwSetting(int sw, int val, out int byteCount)
        {
            byteCount = 6;
            byte[] a = new byte[byteCount];
            int cp = 0;
            a[cp++] = 0x1f;
            a[cp++] = 0x28;
            a[cp++] = 0x65;
            a[cp++] = 0x03;
            a[cp++] = (byte)sw;
            a[cp++] = (byte)val;
            return a;
        }
        /// <summary>
        /// These six bytes are the first six of DeepInitialize.
        /// </summary>
        public byte[] userSetupModeIn(out int byteCount)
        {
            byteCount = 6;
            byte[] c = new byte[byteCount];
            int cp = 0;
            c[cp++] = 0x1f;
            c[cp++] = 0x28;
            c[cp++] = 0x65;
            c[cp++] = 0x01;
            c[cp++] = 0x49;
            c[cp++] = 0x4e;

            return c;
        }


        /// <summary>
        /// These seven bytes are the last seven of DeepInitialize.
        /// </summary>
        public byte[] userSetupModeOut(out int byteCount)
        {
            byteCount = 7;
            byte[] c = new byte[byteCount];
            int cp = 0;
            c[cp++] = 0x1f;
            c[cp++] = 0x28;
            c[cp++] = 0x65;
            c[cp++] = 0x02;
            c[cp++] = 0x4f;
            c[cp++] = 0x55;
            c[cp++] = 0x54;
            return c;
        }
        /// <summary>
        /// Holds exactly userSetupModeIn followed by userSetupModeOut in one 13-byte array (6 + 7),
        /// so both sequences go out in one write, in that order.
        /// </summary>
        public byte[] DeepInitialize(out int byteCount)
        {
            byteCount = 13;
            byte[] stream = new byte[byteCount];
            int cp = 0;
            stream[cp++] = 0x1f;
            stream[cp++] = 0x28;
            stream[cp++] = 0x65;
            stream[cp++] = 0x01;
            stream[cp++] = 0x49;
            stream[cp++] = 0x4e;

            stream[cp++] = 0x1f;
            stream[cp++] = 0x28;
            stream[cp++] = 0x65;
            stream[cp++] = 0x02;
            stream[cp++] = 0x4f;
            stream[cp++] = 0x55;
            stream[cp++] = 0x54;
            return stream;
        }
        public byte[] InitializeDisplay(out int byteCount)
        {
            byteCount = 2;
            byte[] c = new byte[byteCount];
            int cp = 0;
            c[cp++] = 0x1f;
            c[cp++] = 0x40;
            return c;
        }
        /// <summary>
        /// Size goes out as three bytes, lowest first, e.g. 70000 = 0x011170 gives 70 11 01. For
        /// GPFrom2 the memory byte is 0x10 plus address bits 24-27. For GPRam and GPFrom only the
        /// type code is sent and address bits above 23 are dropped. Address bits 0-23 then follow,
        /// lowest first.
        /// </summary>
        public byte[] GPMemStoreHeader(int size, GPMemType memType, int address, out int byteCount)
        {
            byteCount = 11;
            byte[] header = new byte[byteCount];
            int cp = 0;
            header[cp++] = 31;
            header[cp++] = 40;
            header[cp++] = 101;
            header[cp++] = 24;
            header[cp++] = (byte)((size) & 0xff);
            header[cp++] = (byte)((size >> 8) & 0xff);
            header[cp++] = (byte)((size >> 16) & 0xff);

            if (memType == GPMemType.GPFrom2)
            {
                header[cp++] = (byte)((int)memType + ((address >> 24) & 0x0f));
            }
            else
            {
                header[cp++] = (byte)(memType);
            }
            header[cp++] = (byte)((address) & 0xff);
            header[cp++] = (byte)((address >> 8) & 0xff);
            header[cp++] = (byte)((address >> 16) & 0xff);
            return header;
        }
        public byte[] CharacterBackgroundColorEnable(bool enable, out int byteCount)
        {
            byteCount = 5;
            byte[] lineFeedSpace = new byte[byteCount];
            int cp = 0;
            lineFeedSpace[cp++] = 0x1f;
            lineFeedSpace[cp++] = 0x28;
            lineFeedSpace[cp++] = 0x67;
            lineFeedSpace[cp++] = 0x58;
            if (enable)
            {
                lineFeedSpace[cp++] = 1;
            }
            else
            {
                lineFeedSpace[cp++] = 0;
            }
            return lineFeedSpace;
        }
        public byte[] ReverseDisplay(bool rev, out int byteCount)
        {
            byteCount = 3;
            byte[] c = new byte[byteCount];
            int cp = 0;
            c[cp++] = 0x1f;
            c[cp++] = 0x72;
            if (rev)
            {
                c[cp++] = 1;
            }
            else
            {
                c[cp++] = 0;
            }
            return c;
        }
        /// <summary>
        /// Sends the characterTable value as one byte, e.g. UTF8 as 254.
        /// </summary>
        public byte[] characterTableType(characterTable ct, out int byteCount)
        {
            byteCount = 3;
            byte[] c = new byte[byteCount];
            int cp = 0;
            c[cp++] = 0x1b;
            c[cp++] = 0x74;
            c[cp++] = (byte)ct;
            return c;
        }
        public byte[] fontSizeSelect(fontSize fs, out int byteCount)
        {
            byteCount = 5;
            byte[] c = new byte[byteCount];
            int cp = 0;
            c[cp++] = 0x1f;
            c[cp++] = 0x28;
            c[cp++] = 0x67;
            c[cp++] = 0x01;
            c[cp++] = (byte)fs;
            return c;
        }
        /// <summary>
        /// The outlineFontType values none (128) and UserSuppliedFont (0xff) still fit the single
        /// parameter byte.
        /// </summary>
        public byte[] outlineFontTypeSelect(outlineFontType fontType, out int byteCount)
        {
            byteCount = 5;
            byte[] c = new byte[byteCount];
            int cp = 0;
            c[cp++] = 0x1f;
            c[cp++] = 0x28;
            c[cp++] = 0x67;
            c[cp++] = 0x08;
            c[cp++] = (byte)fontType;
            return c;
        }


        public byte[] select2ByteFont(OnOff oo, out int byteCount)
        {
            byteCount = 5;
            byte[] c = new byte[byteCount];
            int cp = 0;
            c[cp++] = 0x1f;
            c[cp++] = 0x28;
            c[cp++] = 0x67;
            c[cp++] = 0x02;
            c[cp++] = (byte)oo;
            return c;
        }


        /// <summary>
        /// Four 16-bit values in the order Ylspace, Ysize, Xsize, BaseOffset, each lowest byte
        /// first; e.g. Ysize 32 gives 20 00.
        /// </summary>
        public byte[] outlineFontSize(int Ylspace, int Ysize, int Xsize, int BaseOffset, out int byteCount)
        {
            byteCount = 12;
            byte[] c = new byte[byteCount];
            int cp = 0;
            c[cp++] = 0x1f;
            c[cp++] = 0x28;
            c[cp++] = 0x67;
            c[cp++] = 0x06;
            c[cp++] = (byte)(Ylspace & 0xff);
            c[cp++] = (byte)(Ylspace >> 8);
            c[cp++] = (byte)(Ysize & 0xff);
            c[cp++] = (byte)(Ysize >> 8);
            c[cp++] = (byte)(Xsize & 0xff);
            c[cp++] = (byte)(Xsize >> 8);
            c[cp++] = (byte)(BaseOffset & 0xff);
            c[cp++] = (byte)(BaseOffset >> 8);
            return c;
        }
        /// <summary>
        /// Window number and define/cancel flag take one byte each, then X, Y, Width and Height as
        /// 16-bit values lowest first; cancel still carries all four.
        /// </summary>
        public byte[] defineUserWindow(byte number, userWindowDefineCancell sw, int X, int Y, int Width, int Height, out int byteCount)
        {
            byteCount = 14;
            byte[] c = new byte[byteCount];
            int cp = 0;
            c[cp++] = 0x1f;
            c[cp++] = 0x28;
            c[cp++] = 0x77;
            c[cp++] = 0x02;
            c[cp++] = number;
            c[cp++] = (byte)sw;
            c[cp++] = (byte)(X & 0xff);
            c[cp++] = (byte)(X >> 8);
            c[cp++] = (byte)(Y & 0xff);
            c[cp++] = (byte)(Y >> 8);
            c[cp++] = (byte)(Width & 0xff);
            c[cp++] = (byte)(Width >> 8);
            c[cp++] = (byte)(Height & 0xff);
            c[cp++] = (byte)(Height >> 8);
            return c;
        }
        public byte[] CursorHome(out int byteCount)
        {
            byteCount = 1;
            byte[] c = new byte[byteCount];
            int cp = 0;
            c[cp++] = 0x0b;
            return c;
        }
        /// <summary>
        /// Same first three bytes as defineUserWindow with operation byte 1 instead of 2.
        /// </summary>
        public byte[] selectUserWindow(byte number, out int byteCount)
        {
            byteCount = 5;
            byte[] c = new byte[byteCount];
            int cp = 0;
            c[cp++] = 0x1f;
            c[cp++] = 0x28;
            c[cp++] = 0x77;
            c[cp++] = 0x01;
            c[cp++] = number;
            return c;
        }
        /// <summary>
        /// FontStyle here binds to the nested enum (0-3), which hides System.Drawing.FontStyle
        /// inside this class.
        /// </summary>
        public byte[] CharacterStyle(FontStyle fs, out int byteCount)
        {
            byteCount = 5;
            byte[] c = new byte[byteCount];
            int cp = 0;
            c[cp++] = 0x1f;
            c[cp++] = 0x28;
            c[cp++] = 0x67;
            c[cp++] = 0x41;
            c[cp++] = (byte)fs;
            return c;
        }
        public byte[] touchModeSelection(byte touchMode, out int byteCount)
        {
            byteCount = 4;
            byte[] c = new byte[byteCount];
            int cp = 0;
            c[cp++] = 0x1f;
            c[cp++] = 0x50;
            c[cp++] = 0x01;
            c[cp++] = touchMode;
            return c;
        }
        /// <summary>
        /// Operation byte 0x40 after the same three-byte prefix as the memory switch commands.
        /// </summary>
        public byte[] DisplayStatusSend(byte channel, out int byteCount)
        {
            byteCount = 5;
            byte[] c = new byte[byteCount];
            int cp = 0;
            c[cp++] = 0x1f;
            c[cp++] = 0x28;
            c[cp++] = 0x65;
            c[cp++] = 0x40;
            c[cp++] = channel;
            return c;
        }

        /// <summary>
        /// Masking with 3 keeps channels 0-3, e.g. 5 becomes 1.
        /// </summary>
        public byte[] TouchPanelChannelSelect(byte channel, out int byteCount)
        {
            byteCount = 4;
            byte[] c = new byte[byteCount];
            int cp = 0;
            c[cp++] = 0x1f;
            c[cp++] = 0x50;
            c[cp++] = 0x21;
            c[cp++] = (byte)(channel & 3);
            return c;
        }
        public byte[] TouchPanelDataTransmitOnOff(touchPanelDataTransmit m, out int byteCount)
        {
            byteCount = 4;
            byte[] c = new byte[byteCount];
            int cp = 0;
            c[cp++] = 0x1f;
            c[cp++] = 0x50;
            c[cp++] = 0x20;
            c[cp++] = (byte)m;
            return c;
        }

        /// <summary>
        /// Six header bytes then eight per rectangle, so two switches make 22 bytes. The fifth byte
        /// picks the layout among the three 0x50 0x10 commands: TouchPanelCoordinateMode sends 0,
        /// TouchPanelSwitchMatrixMode 1 and this one 2. The count byte is switches.Length cast to
        /// byte.
        /// </summary>
        public byte[] TouchPanelCustomSwitch(byte channel, Rectangle[] switches, out int byteCount)//タッチパネルのタッチスイッチ範囲を設定する
        {
            byteCount = 6 + switches.Length * 8;
            byte[] data = new byte[byteCount];
            int cp = 0;
            data[cp++] = 0x1f;
            data[cp++] = 0x50;
            data[cp++] = 0x10;
            data[cp++] = channel;
            data[cp++] = 2;
            data[cp++] = (byte)switches.Length;
            for (int i = 0; i < switches.Length; i++)
            {
                // Each rectangle gives X, Y, Width and Height as 16-bit values, lowest byte first.
                data[cp++] = (byte)((switches[i].X) & 0xff);
                data[cp++] = (byte)((switches[i].X) >> 8);
                data[cp++] = (byte)((switches[i].Y) & 0xff);
                data[cp++] = (byte)((switches[i].Y) >> 8);
                data[cp++] = (byte)((switches[i].Width) & 0xff);
                data[cp++] = (byte)((switches[i].Width) >> 8);
                data[cp++] = (byte)((switches[i].Height) & 0xff);
                data[cp++] = (byte)((switches[i].Height) >> 8);
            }
            return data;
        }
       
        /// <summary>
        /// After mode byte 1, nx, cx, ny and cy follow as single bytes in that order.
        /// </summary>
        public byte[] TouchPanelSwitchMatrixMode(byte channel, byte nx, byte cx, byte ny, byte cy, out int byteCount)
        {
            byteCount = 9;
            byte[] data = new byte[byteCount];
            int cp = 0;
            data[cp++] = 0x1f;
            data[cp++] = 0x50;
            data[cp++] = 0x10;
            data[cp++] = channel;
            data[cp++] = 1;
            data[cp++] = nx;
            data[cp++] = ((byte)cx); ;
            data[cp++] = ((byte)ny); ;
            data[cp++] = ((byte)cy);
            return data;
        }
        /// <summary>
        /// Only channel and mode byte 0, with no further parameters.
        /// </summary>
        public byte[] TouchPanelCoordinateMode(byte channel, out int byteCount)
        {
            byteCount = 5;
            byte[] data = new byte[byteCount];
            int cp = 0;
            data[cp++] = 0x1f;
            data[cp++] = 0x50;
            data[cp++] = 0x10;
            data[cp++] = channel;
            data[cp++] = 0;
            return data;
        }
        /// <summary>
        /// Gives the same seven bytes as the Color overload for equal R, G and B.
        /// </summary>
        public byte[] backgroundColor(byte R, byte G, byte B, out int byteCount)
        {
            byteCount = 7;
            byte[] color = new byte[byteCount];
            int cp = 0;
            color[cp++] = 0x1f;
            color[cp++] = 0x28;
            color[cp++] = 0x67;
            color[cp++] = 0x51;
            color[cp++] = R;
            color[cp++] = G;
            color[cp++] = B;
            return color;
        }
        /// <summary>
        /// The fourth byte is 0x50 for character color, 0x51 for background and 0x52 for shadow or
        /// border color.
        /// </summary>
        public byte[] characterColor(byte R, byte G, byte B, out int byteCount)
        {
            byteCount = 7;
            byte[] c = new byte[byteCount];
            int cp = 0;
            c[cp++] = 0x1f;
            c[cp++] = 0x28;
            c[cp++] = 0x67;
            c[cp++] = 0x50;
            c[cp++] = R;
            c[cp++] = G;
            c[cp++] = B;
            return c;
        }
        /// <summary>
        /// Only R, G and B are copied; the Color's alpha value is not sent.
        /// </summary>
        public byte[] shadowBorderColor(Color col, out int byteCount)
        {
            byteCount = 7;
            byte[] color = new byte[byteCount];
            int cp = 0;
            color[cp++] = 0x1f;
            color[cp++] = 0x28;
            color[cp++] = 0x67;
            color[cp++] = 0x52;
            color[cp++] = col.R;
            color[cp++] = col.G;
            color[cp++] = col.B;
            return color;
        }
        public byte[] backgroundColor(Color col, out int byteCount)
        {
            byteCount = 7;
            byte[] color = new byte[byteCount];
            int cp = 0;
            color[cp++] = 0x1f;
            color[cp++] = 0x28;
            color[cp++] = 0x67;
            color[cp++] = 0x51;
            color[cp++] = col.R;
            color[cp++] = col.G;
            color[cp++] = col.B;
            return color;
        }
        public byte[] characterColor(Color col, out int byteCount)
        {
            byteCount = 7;
            byte[] c = new byte[byteCount];
            int cp = 0;
            c[cp++] = 0x1f;
            c[cp++] = 0x28;
            c[cp++] = 0x67;
            c[cp++] = 0x50;
            c[cp++] = col.R;
            c[cp++] = col.G;
            c[cp++] = col.B;
            return c;
        }
        /// <summary>
        /// Mode and pen take one byte each, then both corners as 16-bit values lowest first; e.g.
        /// x1 = 300 gives 2C 01.
        /// </summary>
        public byte[] lineBoxPatternDrawing(lineBoxMode mode, penMode pen, int x1, int y1, int x2, int y2, out int byteCount)
        {
            byteCount = 14;
            byte[] c = new byte[byteCount];
            int cp = 0;
            c[cp++] = 0x1f;
            c[cp++] = 0x28;
            c[cp++] = 0x64;
            c[cp++] = 0x11;
            c[cp++] = (byte)mode;
            c[cp++] = (byte)pen;
            c[cp++] = (byte)((x1) & 0xff);
            c[cp++] = (byte)((x1) >> 8);
            c[cp++] = (byte)(y1 & 0xff);
            c[cp++] = (byte)(y1 >> 8);
            c[cp++] = (byte)(x2 & 0xff);
            c[cp++] = (byte)(x2 >> 8);
            c[cp++] = (byte)(y2 & 0xff);
            c[cp++] = (byte)(y2 >> 8);
            return c;
        }
        /// <summary>
        /// Two-byte prefix, then x and y as 16-bit values lowest first.
        /// </summary>
        public byte[] cursorSet(int x, int y, out int byteCount)
        {
            byteCount = 6;
            byte[] c = new byte[byteCount];
            int cp = 0;
            c[cp++] = 0x1f;
            c[cp++] = 0x24;
            c[cp++] = (byte)((x) & 0xff);
            c[cp++] = (byte)((x) >> 8);
            c[cp++] = (byte)(y & 0xff);
            c[cp++] = (byte)(y >> 8);
            return c;
        }
        public byte[] displayClear(out int bytecount)
        {
            bytecount = 1;
            return new byte[] { 0x0c };
        }

        /// <summary>
        /// Width and height go out as 16-bit values lowest first, then a format byte from
        /// colorDepth. 16 gives 0x90 (the Color16 value), and 24 or any other depth gives 0x98
        /// (Color24). An unknown model that still has colorDepth 0 therefore gets 0x98.
        /// </summary>
        public byte[] RealtimeBitImageDsiplay(int width, int height, out int bytecount)
        {
            bytecount = 9;
            byte[] preAmble = new byte[bytecount];
            int cp = 0;
            preAmble[cp++] = 0x1f;
            preAmble[cp++] = 0x28;
            preAmble[cp++] = 0x66;
            preAmble[cp++] = 0x11;
            preAmble[cp++] = (byte)(width & 0xff);
            preAmble[cp++] = (byte)(width >> 8);
            preAmble[cp++] = (byte)(height & 0xff);
            preAmble[cp++] = (byte)(height >> 8);

            switch (colorDepth)
            {
                case 16:
                    preAmble[cp++] = 0x90;
                    break;
                case 24:
                    preAmble[cp++] = 0x98;
                    break;
                default:
                    preAmble[cp++] = 0x98;
                    break;
            }
            return preAmble;
        }
        /// <summary>
        /// Address and size go out as three bytes each, lowest first, so bits from 24 up are
        /// dropped; e.g. size 0x01000010 is sent as 10 00 00.
        /// </summary>
        public byte[] RAMBitImageDefinitionHeader(int address, int size, out int bytecount)
        {
            bytecount = 10;
            byte[] preAmble = new byte[bytecount];
            int cp = 0;
            preAmble[cp++] = 0x1f;
            preAmble[cp++] = 0x28;
            preAmble[cp++] = 0x66;
            preAmble[cp++] = 0x01;
            preAmble[cp++] = (byte)address;
            preAmble[cp++] = (byte)(address >> 8);
            preAmble[cp++] = (byte)(address >> 16);
            preAmble[cp++] = (byte)(size);
            preAmble[cp++] = (byte)(size >> 8);
            preAmble[cp++] = (byte)(size >> 16);
            return preAmble;
        }

        /// <summary>
        /// characterTableType sends these values unchanged; 6 to 15 have no member.
        /// </summary>
        public enum characterTable//文字コード体系 ESC t n
        {
            PC437 = 0,
            Katakana = 1,
            PC850 = 2,
            PC860 = 3,
            PC863 = 4,
            PC865 = 5,
            WPC1252 = 16,
            PC866 = 17,
            PC852 = 18,
            PC858 = 19,
            UTF8 = 254,
            UserTable = 255

        }
        public enum fontSize:int
        {
            OutlineFont = 0,
            F6X8 = 1,
            F8X16 = 2,
            F12X24 = 3,
            F16X32 = 4
        }
        /// <summary>
        /// The command builders send only the low byte. By name, every Packed member has 0x100 set,
        /// every Dither member 0x200 and Packed dither members both, and Dither is the 0x200 bit
        /// alone.
        /// </summary>
        public enum imageFormat:int
        {
            UseDefalt = 0, //デフォルト値(イメージリソースのフォーマット->NativeFormat)
            NativeFormat = 1, //モジュールのNativeフォーマットで
            Monochrome = 0x81,
            MonochromeDither = 0x281,
            Color6bit = 0x86,
            Color12Bit = 0x8C,
            Color16 = 0x90,
            Color16HS = 0x91,
            Color24 = 0x98,
            BMPFileFormat = 0xF0,
            MonochromePacked = 0x181,
            MonochromePackedDither = 0x381,
            Color6bitPacked = 0x186,
            Color12bitPacked = 0x18C,
            Color24Packed = 0x198,
            Color6bitDither = 0x286,
            Color12BitDither = 0x28C,
            Color16Dither = 0x290,
            Color16HSDither = 0x291,
            Color6bitPackedDither = 0x386,
            Color12bitPackedDither = 0x38C,
            Dither = 0x200,
        }

        public enum lineBoxMode : int
        {
            Line = 0,
            Box = 1,
            BoxFill = 2,
        }
        /// <summary>
        /// Added, not ORed, to the high address bits in the bit-image commands, so FROM2 (0x10)
        /// with high bits 3 gives 0x13.
        /// </summary>
        public enum memory:int
        {
            RAM = 0x00,
            FROM1 = 0x01,
            DisplayMemory = 0x02,//RGB 直指定か、イメージRAM経由か
            FROM2 = 0x10
        }

        public enum memoryType : int
        {
            VRAM,
            ImageRam,
            FROM1,
            FROM2,
            GPRAM,
            GPROM,
            PMacroRam,
            PMacroRom,
        }
        public enum FontStyle:int
        {
            Normal = 0,
            Bold = 1,
            Shadow = 2,
            Border = 3
        };
        public enum outlineFontType
        {
            Japanese = 0,
            Korean = 1,
            SimplifiedChinese = 2,
            TraditionalChinese = 3,
            none = 128,
            UserSuppliedFont = 0xff
        };
        public enum penMode : int
        {
            off=0,
            on=1
        }
        public enum OnOff:int
        {
            off=0,
            on=1
        }
        /// <summary>
        /// The same two values WriteMixtureMode writes for false and true.
        /// </summary>
        public enum writeMixtureDisplayMode : int
        {
            normalWrite = 0x10,
            thruWrite = 0x11
        }

        /// <summary>
        /// GPFrom2 shares 0x10 with memory.FROM2 and is the only type GPMemStoreHeader combines
        /// with address bits.
        /// </summary>
        public enum GPMemType:int
        {
            GPRam = 0x30,
            GPFrom = 0x31,
            GPFrom2 =0x10

        }
        public enum userWindowDefineCancell:int
        {
            define = 1,
            cancel = 0
        }
        public enum touchPanelDataTransmit:int
        {
            on=1,off=0               
        }

    }
}
