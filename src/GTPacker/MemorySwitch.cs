/*
 * Parses one tab-separated description of memory switches into memSetting entries.
 * memorySwitchList walks tokens left to right with running state: the switch code, the next value
 * and the number base. Tokens of the form SW=, VAL= and BASE= change that state, a VAL range adds
 * one entry per value, and any other token is paired with the following token as Japanese and
 * English descriptions for the next value.
 */
using System;
using System.Collections.Generic;

namespace GTPacker
{
    /// <summary>
    /// GT設定に使用するメモリスイッチを保存
    /// </summary>
    public class memSetting
    {
        public int memSwCode { get; set; }
        public int memSwVal { get; set; }
        /// <summary>
        /// The base in force when the entry was parsed; the stored value is already converted to a
        /// number.
        /// </summary>
        public Base ValBase { get; set; }
        public string memSwDescripEng { get; set; }
        public string memSwDescripJpn { get; set; }
        public memSetting(int code, int val, Base _base, string Jpn, string eng)
        {
            memSwCode = code;
            memSwVal = val;
            ValBase = _base;
            memSwDescripJpn = Jpn;
            memSwDescripEng = eng;
        }
    }
    /// <summary>
    /// ファイルから読み込んだSW書式を解析
    /// 
    /// Series  SW      VAl     手順    説明
    /// </summary>
    class memorySwitchList
    {
        public List<memSetting> memSw;
        public int length;
        public string Series;
        /// <summary>
        /// arg must contain at least two tabs: the first two tokens are cut with Substring(0,
        /// IndexOf(tab)), which throws ArgumentOutOfRangeException when IndexOf returns -1. The
        /// first token is the series name, the second becomes the first line to parse.
        /// </summary>
        public memorySwitchList(string arg)
        {
            length = 0;
            memSw = new List<memSetting>();
            string line = "";
            string _val;
            int _sw = 0;
            int _val2 = 0;
            int i2;
            // Values are read as hexadecimal until a BASE token says otherwise.
            Base _valbase = Base.Hexadecimal;

            Series = arg.Substring(0,arg.IndexOf("\t")).Trim();
            arg = arg.Substring(arg.IndexOf("\t") + 1);

            line = arg.Substring(0, arg.IndexOf("\t")).Trim();
            arg = arg.Substring(arg.IndexOf("\t") + 1);

            // An empty token between two tabs has no '=' and so is treated as a description.
            while (arg.Length > 0  || line.Length >0)
            {
                // Requiring '=' after position 0 means a token starting with '=' is read as a
                // description; keys other than SW, VAL and BASE are ignored.
                if (line.IndexOf("=") > 0)
                {   //SW = ....　or VAL=....
                    switch (line.Substring(0, line.IndexOf("=")).Trim())
                    {
                        case "SW":
                            _sw = int.Parse(line.Substring(line.IndexOf("=") + 1));
                            // Each new switch code restarts automatic value numbering at 0.
                            _val2 = 0;  //to be continuous
                            break;
                        case "VAL":
                            {
                                if (line.IndexOf(":") > 0)
                                {   // Hex VAL=0d1a:0d3a
                                    if (_valbase == Base.Hexadecimal)
                                    {
                                        _val = line.Substring(line.IndexOf("=") + 1).ToLower();
                                        _val2 = Convert.ToInt32((_val.Substring(0, _val.IndexOf(":"))).ToLower(), 16); //start
                                        i2 = Convert.ToInt32((line.Substring(line.IndexOf(":") + 1)).ToLower(), 16);//end
                                    }
                                    else
                                    {   //10 VAL=1:3
                                        _val = line.Substring(line.IndexOf("=") + 1).ToLower();
                                        _val2 = int.Parse(_val.Substring(0, _val.IndexOf(":"))); //start
                                        i2 = int.Parse(line.Substring(line.IndexOf(":") + 1));//end
                                    }
                                    // Adds one entry per value from start to end inclusive, with
                                    // empty descriptions. Example: after BASE=16, VAL=0a:0c adds
                                    // values 10, 11 and 12 and leaves _val2 at 13 for the next
                                    // description pair; if end is below start nothing is added.
                                    while (_val2 <= i2)
                                    {
                                        memSw.Add(new memSetting(_sw, _val2, _valbase, "", ""));
                                        _val2++;
                                    }
                                }
                                else
                                {   // VAL = 1
                                    if (_valbase == Base.Hexadecimal)
                                    {
                                        // A single VAL only sets the value the next description
                                        // pair will use; it adds no entry.
                                        _val2 = Convert.ToInt32((line.Substring(line.IndexOf("=") + 1)).ToLower().Trim(), 16); //start
                                    }
                                    else
                                    {
                                        _val2 = int.Parse(line.Substring(line.IndexOf("=") + 1));
                                    }
                                }
                            }
                            break;
                        case "BASE":
                            // Any number other than 16 selects decimal.
                            if (int.Parse(line.Substring(line.IndexOf("=") + 1)) == 16)
                            {
                                _valbase = Base.Hexadecimal;
                            } else
                            {
                                _valbase = Base.Decimal;
                            }
                            break;
                    }
                }
                else
                {   //SW name
                    if (arg.IndexOf("\t") >= 0)
                    {
                        _val = arg.Substring(0, arg.IndexOf("\t")).Trim();
                        arg = arg.Substring(arg.IndexOf("\t") + 1);
                    }
                    else
                    {
                        _val = arg.Trim();
                        arg = "";
                    }
                    // Example: after SW=5 and VAL=3, tokens A then B add an entry (5, 3, base, A,
                    // B) and the next pair gets value 4; when no tab remains, the English
                    // description is the rest of arg.
                    memSw.Add(new memSetting(_sw, _val2++, _valbase, line, _val));
                }
                //次の行を読む
                if (arg.IndexOf("\t") >= 0)
                {
                    line = arg.Substring(0, arg.IndexOf("\t")).Trim();
                    arg = arg.Substring(arg.IndexOf("\t") + 1);
                }
                else
                {
                    line = arg.Trim();
                    arg = "";
                }
            }
        }
    }
}
