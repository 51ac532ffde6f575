/*
 * Parses one comma-separated settings record into typed values in a single constructor pass. Each
 * field is cut off the front of the remaining string and read as text, a long, an int, a bool or a
 * hexadecimal int. Scalar settings come first, then fixed-size arrays of switch defaults and
 * captions, font settings, and 20 info entries spread over four parallel arrays. Page settings
 * come last. Nothing is checked beyond parsing, and every value can still be changed afterwards
 * through its public setter or field.
 */
using System;

namespace GTPacker
{
    /// <summary>
    /// GTPackerの設定値を格納するクラス
    /// </summary>
    class Element
    {
        /// <summary>
        /// GTPackerの設定文字列を解析し、それぞれを値に格納します。
        /// </summary>
        public Element(string arg)
        {
            // The record is a run of comma-terminated fields read strictly in order: 22 settings,
            // 64 switch defaults, 64 Japanese and 64 English captions, 7 font settings, 20
            // four-field info entries and 6 FROM2 settings, 307 fields in all. The last field also
            // needs its trailing comma, because IndexOf returning -1 makes Substring throw. No
            // field can contain a comma. Any failure (a null or short record, or a bad number) is
            // passed on to the caller.
            this.Series = arg.Substring(0, arg.IndexOf(","));
            // Dropping the field and its comma makes the next field start at index 0. Every later
            // step repeats this pair, so fields cannot be skipped or reordered without shifting
            // all that follow.
            arg = arg.Substring(arg.IndexOf(",") + 1);

            // long.Parse uses the current culture and throws on an empty field, so numeric fields
            // cannot be blank.
            this.vramSize = long.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.IRAM = long.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.IFROM0 = long.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.IROM1SizeOfPage = long.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.IROM1PStart = long.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.IROM1PNumberOfPage = long.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.IROM1Adrs = long.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            // bool.Parse accepts only True or False, in any letter case and with surrounding white
            // space. A field such as 0 or 1 throws.
            this.IROM1CrosBoarder = bool.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.MacroRam = long.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.MacroRomPSize = long.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.MacroRomNumberOfPage = long.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.MacroROMPageConnect = bool.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.GRamSize = long.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.GROMSizeOfPage = long.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.GROMNumberOfPage = long.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.GROMCrossBoarder = bool.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            // Text fields are stored exactly as read, with no trimming.
            this.DisplayType = arg.Substring(0, arg.IndexOf(","));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.FirmwareVersion = arg.Substring(0, arg.IndexOf(","));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.JIS16 = bool.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.JIS32 = bool.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.CJK16 = bool.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            // Each array is created only when parsing reaches it.
            this.MSWDefault = new int[64];
            // MSWDefault, MSWCapJ and MSWCapE are filled in three separate runs of 64, so entries
            // line up only by their order in the record.
            for (int loop = 0; loop < 64; loop++)
            {
                this.MSWDefault[loop] = int.Parse(arg.Substring(0, arg.IndexOf(",")));
                arg = arg.Substring(arg.IndexOf(",") + 1);
            }

            this.MSWCapJ = new string[64];
            for (int loop = 0; loop < 64; loop++)
            {
                this.MSWCapJ[loop] = arg.Substring(0, arg.IndexOf(","));
                arg = arg.Substring(arg.IndexOf(",") + 1);
            }

            this.MSWCapE = new string[64];
            for (int loop = 0; loop < 64; loop++)
            {
                this.MSWCapE[loop] = arg.Substring(0, arg.IndexOf(","));
                arg = arg.Substring(arg.IndexOf(",") + 1);
            }

            this.SaveDLedFont = bool.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.FromUserFont = bool.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.FromExtendedFont = bool.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            // These four font values are ints, unlike the memory sizes above, which are read as
            // long.
            this.FromUserFont6x8 = int.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.FromUserFont8x16 = int.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.FromUserFont12x24 = int.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.FromUserFont16x32 = int.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.infoCode = new int[20];
            this.infoEng = new string[20];
            this.infoJPN = new string[20];
            this.infoLen = new int[20];
            // Each info entry is four consecutive fields, so index loop is shared by infoCode,
            // infoEng, infoJPN and infoLen.
            for (int loop = 0; loop < 20; loop++)
            {
                string CodeAsString;

                CodeAsString = arg.Substring(0, arg.IndexOf(","));
                // The code is read as hexadecimal, so "1A" gives 26. Convert.ToInt32 with base 16
                // also accepts an optional 0x prefix.
                this.infoCode[loop] = Convert.ToInt32(CodeAsString, 16);
                arg = arg.Substring(arg.IndexOf(",") + 1);

                this.infoEng[loop] = arg.Substring(0, arg.IndexOf(","));
                arg = arg.Substring(arg.IndexOf(",") + 1);

                this.infoJPN[loop] = arg.Substring(0, arg.IndexOf(","));
                arg = arg.Substring(arg.IndexOf(",") + 1);

                this.infoLen[loop] = int.Parse(arg.Substring(0, arg.IndexOf(",")));
                arg = arg.Substring(arg.IndexOf(",") + 1);
            }

            this.SwitchReadLevelMax = int.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            // These page settings are ints, so a value above int.MaxValue throws here, while the
            // long fields above would accept it.
            this.FROM2SizeOfPage = int.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.FROM2PStart = int.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.FROM2PNumberOfPage = int.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.FROM2Adrs = int.Parse(arg.Substring(0, arg.IndexOf(",")));
            arg = arg.Substring(arg.IndexOf(",") + 1);

            this.FROM2CrosBoarder = bool.Parse(arg.Substring(0, arg.IndexOf(",")));
            // Any text after the last parsed comma stays in the local copy and is ignored.
            arg = arg.Substring(arg.IndexOf(",") + 1);
        }

        public string Series { get; set; }
        public long vramSize { get; set; }
        public long IRAM { get; set; }
        public long IFROM0 { get; set; }
        public long IROM1SizeOfPage { get; set; }
        public long IROM1PStart { get; set; }
        public long IROM1PNumberOfPage { get; set; }
        public long IROM1Adrs { get; set; }
        /// <summary>
        /// This is a plain public field, unlike the auto-properties around it. MacroRomNumberOfPage
        /// and MacroROMPageConnect are also plain fields.
        /// </summary>
        public bool IROM1CrosBoarder;
        public long MacroRam { get; set; }
        public long MacroRomPSize { get; set; }
        public long MacroRomNumberOfPage;
        public bool MacroROMPageConnect;
        public long GRamSize { get; set; }
        public long GROMSizeOfPage { get; set; }
        public long GROMNumberOfPage { get; set; }
        public bool GROMCrossBoarder { get; set; }
        public string DisplayType { get; set; }
        public string FirmwareVersion { get; set; }
        public bool JIS16 { get; set; }
        public bool JIS32 { get; set; }
        public bool CJK16 { get; set; }
        public int[] MSWDefault { get; set; }
        public string[] MSWCapJ { get; set; }
        public string[] MSWCapE { get; set; }
        public bool SaveDLedFont { get; set; }
        public bool FromUserFont { get; set; }
        public bool FromExtendedFont { get; set; }
        public int FromUserFont6x8 { get; set; }
        public int FromUserFont8x16 { get; set; }
        public int FromUserFont12x24 { get; set; }
        public int FromUserFont16x32 { get; set; }
        public int SwitchReadLevelMax { get; set; }
        public int FROM2SizeOfPage { get; set; }
        public int FROM2PStart { get; set; }
        public int FROM2PNumberOfPage { get; set; }
        public int FROM2Adrs { get; set; }
        public bool FROM2CrosBoarder { get; set; }
        /// <summary>
        /// Parallel arrays of length 20, filled together in one loop of the constructor.
        /// </summary>
        public int[] infoCode { get; set; }
        public string[] infoEng { get; set; }
        public string[] infoJPN { get; set; }
        public int[] infoLen { get; set; }
    }
}
