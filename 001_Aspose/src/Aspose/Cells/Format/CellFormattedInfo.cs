/*
 * Holds per-cell state for producing display text, and the parsed options of one number-format
 * pattern. CellFormattedInfo lazily picks FormatOptions, formats the cell data once, and caches
 * both the FormattedInfo and the post-processed string, so repeated reads reuse the first result.
 * CellsFormatterParams packs a pattern's color, DBNum level and Hijrah flag into one int and keeps
 * LID in a short. InitFromSquareBracket sets these from a bracketed tag as it is scanned, and the
 * properties decode the bits back, for example the color as an opaque System.Drawing.Color.
 */
using System.Text;
using Aspose.Cells;
using Aspose.Cells.CellsSs;

namespace Aspose.Cells.Format
{
    /// <summary>
    /// Nothing is invalidated once cached, so a change to the cell after the first call is not
    /// reflected in later results.
    /// </summary>
    internal class CellFormattedInfo
    {
        // 第一次调用GetResultInfo和GetResultString时，会缓存相关处理结果
        // 以供其他函数重复使用

#pragma warning disable 0169
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private readonly Cells mCells;
        private readonly int mRow;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private readonly CellData mPlainData;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private readonly CellDisplayStyleParams mStyleParams;
        /// <summary>
        /// Null until the first GetResultInfo call. After that it is either the default
        /// FormatOptions object from the sheet's workbook settings or a private one carrying a
        /// per-cell digits calculator.
        /// </summary>
        private FormatOptions mFmtOpts;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private FormattedInfo mResultInfo;
        /// <summary>
        /// Cached output of GetResultString; null means it has not been computed yet.
        /// </summary>
        private string mResultString;
#pragma warning restore 0169
        
        /// <summary>
        /// Only stores references; no formatting happens until a result is requested.
        /// </summary>
        internal CellFormattedInfo(Cells cells, int row, CellData plainData, CellDisplayStyleParams ps)
        {
            this.mCells = cells;
            this.mRow = row;
            this.mPlainData = plainData;
            this.mStyleParams = ps;
        }

        internal CellDisplayStyleParams GetStyleParams()
        {
            return mStyleParams;
        }
        
        /// <summary>
        /// Formats on the first call and returns the cached FormattedInfo afterwards. A null result
        /// from Cell.GetDisplayFormattedInfo is not cached, so that call repeats on each request,
        /// but the options chosen the first time are kept.
        /// </summary>
        public FormattedInfo GetResultInfo()
        {
            if(this.mResultInfo == null)
            {
                if(this.mFmtOpts == null)
                {
                    FormatOptions fmt = this.mCells.sheet.InnerWorkbook.m_settings.FormatRelInfo.DefaultFormatOptions;
                    // The default options are shared as is only when they already carry a digits
                    // calculator. Otherwise a fresh FormatOptions gets a calculator bound to this
                    // cell's row, column and style, which leaves the shared default untouched.
                    if(fmt.DigitsCalculator == null)
                    {
                        this.mFmtOpts = new FormatOptions();
                        // The last argument is true only when the style is original and its CellXF
                        // equals 15.
                        this.mFmtOpts.DigitsCalculator = new CellsDigitCalculatorDynamicCell(this.mCells, 
                            this.mRow, this.mPlainData.Column, 
                            this.mStyleParams.DisplayStyle, this.mStyleParams.Original && this.mStyleParams.CellXF == 15);
                    }
                    else 
                    {
                        this.mFmtOpts = fmt;
                    }
                }
                this.mResultInfo = Cell.GetDisplayFormattedInfo(this.mPlainData , this.mFmtOpts, this.mStyleParams.DisplayStyle, this.mCells);
            }
            return this.mResultInfo;
        }
        
        public string GetResultString()
        {
            if(this.mResultString == null)
            {
                // GetResultInfo must run first because it is what assigns mFmtOpts, whose digits
                // calculator the next line reads.
                FormattedInfo info = GetResultInfo();
                this.mResultString = Cell.PostProcessDisplay(info, this.mFmtOpts.DigitsCalculator, this.mStyleParams.DisplayStyle, false);
            }
            return this.mResultString;
        }
        
        public Style DisplayStyle
        {
            get
            {
                return this.mStyleParams.DisplayStyle;
            }
        }
    }
    
    /// <summary>
    /// Parsed state of one format pattern. It is filled while the pattern's bracket tags are
    /// scanned and read back through the properties below.
    /// </summary>
    internal class CellsFormatterParams
    {
        /// <summary>
        /// True only when no color, DBNum or Hijrah bit is set; LID and the pattern text do not
        /// count.
        /// </summary>
        internal bool IsPlain
        {
            get
            {
                return m_Options == 0;
            }
        }
        
        internal string Pattern
        {
            get
            {
                return m_Pattern;
            }
            set
            {
                m_Pattern = value;
            }
        }
        
        internal  FormatRelInfo FormatRelInfo
        {
            get
            {
                return m_FormatRelInfo;
            }
            set
            {
                m_FormatRelInfo = value;
            }
        }
        
        /// <summary>
        /// Bit 31 flags a color, which is what tells black (RGB 0) apart from no color at all.
        /// </summary>
        internal bool HasColor
        {
            get
            {
                return (MASK_HASCOLOR & m_Options) != 0;
            }
        }

        internal System.Drawing.Color Color
        {
            get
            {
                if(this.HasColor)
                {
                    // Bits 3 to 26 hold the 24-bit RGB; shifting it back down and adding full
                    // alpha restores the color. Example: Red is stored as 0x87F80000, masking
                    // gives 0x07F80000, shifting gives 0xFF0000, and the result is 0xFFFF0000.
                    return System.Drawing.Color.FromArgb(unchecked((int)0xFF000000) | ((m_Options & 0x07FFFFF8)>> 3));
                }
                return System.Drawing.Color.Empty;
            }
        }
        
        /// <summary>
        /// Clears the DBNum and Hijrah bits, leaving the color bits and flag; formatters pass this
        /// value to FormattedInfo.CreateInstance.
        /// </summary>
        internal int FormattedColorOption
        {
            get
            {
                return m_Options & ~7;
            }
        }
        
        internal short LID
        {
            get
            {
                return m_LID;
            }
            set
            {
                m_LID = value;
            }
        }
        
        /// <summary>
        /// Tied to the DBNum bits: any DBNum level from 1 to 3 makes date and time fields split.
        /// </summary>
        internal bool NeedSplitDateTimeFields
        {
            get
            {
                return (m_Options & 3) != 0;
            }
        }
        
        internal int DBNum
        {
            get
            {
                return m_Options & 3;
            }
        }
        
        /// <summary>
        /// Null when no DBNum level is set; otherwise created on first use with that level and
        /// reused afterwards.
        /// </summary>
        internal DBNumDigitFormatter DBNumDigitFormatter
        {
            get
            {
                if((m_Options & 3) == 0)
                {
                    return null;
                }
                if(this.m_DBNumFmt == null)
                {
                    this.m_DBNumFmt = new DBNumDigitFormatter(this, m_Options & 3);
                }
                return this.m_DBNumFmt;
            }
        }
        
        /// <summary>
        /// Only bit 2 changes; the color and DBNum bits are left as they are.
        /// </summary>
        internal bool IsHijrah
        {
            get
            {
                return (m_Options & 4) != 0;
            }
            set
            {
                if(value)
                {
                    m_Options |= 4;
                }
                else
                {
                    m_Options &= ~4;
                }
            }
        }

        /// <summary>
        /// ORs in the low 24 RGB bits, shifted past the three low option bits, together with the
        /// has-color bit; alpha is dropped. Example: Blue (0xFF0000FF) adds 0x7F8 and 0x80000000.
        /// </summary>
        private void InitColor(System.Drawing.Color c)
        {
            m_Options |= ((c.ToArgb() & 0x00FFFFFF) << 3) | MASK_HASCOLOR;
        }
        /// <summary>
        /// Parses one bracket tag whose text begins at start, updating m_Options and m_LID, and
        /// returns the index just past its ']', or end if there is none. Letter-named tags are
        /// matched case-insensitively by OR-ing 0x20, which folds ASCII capitals to lowercase.
        /// Recognized tags return right after their own ']'; anything unrecognized or only partly
        /// matched falls through to the final scan for ']'. sb may be null, in which case the $
        /// tag's text is not written.
        /// </summary>
        internal int InitFromSquareBracket(char[] cs, int start, int end, StringBuilder sb, bool progPattern)
        {
            switch(cs[start])
            {
            // $ tag: text before the first '-' is written out as quoted literal text, and text
            // after it sets m_LID. Example: for $USD-409], USD is appended quoted, then 4, 0 and 9
            // are shifted in as hex digits, giving 0x409.
            case '$':
                {
                    start++;
                    bool first = true;
                    bool minus = false;
                    int prev = start;
                    while(start < end)
                    {
                        switch(cs[start])
                        {
                            // With no '-' seen, the whole tag body is literal text.
                            case ']':
                                {
                                    if(first)
                                    {
                                        this.AppendQuotedChars(sb, cs, prev, start, progPattern);
                                    }
                                    else if(prev < start)
                                    {
                                        // A second '-' sends the text after the first '-' to
                                        // LangCode by name, including that second '-', instead of
                                        // parsing it as hex.
                                        if(minus)
                                        {
                                            this.m_LID = LangCode.GetLangCode(new string(cs, prev, start - prev));
                                            return start + 1;
                                        }
                                        // At most the last four characters before ']' are read as
                                        // hex, one nibble per step. Any non-hex character among
                                        // them sends the whole text to LangCode instead. Four
                                        // digits from 8000 up wrap to a negative short.
                                        int ip = prev < start - 4? start - 4: prev;
                                        byte b = this.ParseHex(cs[ip]);
                                        if(b > 15)
                                        {
                                            // 0x0FF2D7或0xFF2D作为指定货币格式
                                            // 指定语言代码
                                            this.m_LID = LangCode.GetLangCode(new string(cs, prev, start - prev));
                                            return start + 1;
                                        }
                                        this.m_LID = (short)(b & 0xFF);
                                        ++ip;
                                        if(ip == start)
                                        {
                                            return start + 1;
                                        }
                                    
                                        b = ParseHex(cs[ip]);
                                        if(b > 15)
                                        {
                                            // 语言代码本身带货币符号
                                            this.m_LID = LangCode.GetLangCode(new string(cs, prev, start - prev));
                                            return start + 1;
                                        }
                                        this.m_LID <<= 4;
                                        this.m_LID += (short)b;
                            
                                        ++ip;
                                        if(ip == start)
                                        {
                                            return start + 1;
                                        }
                                    
                                        b = this.ParseHex(cs[ip]);
                                        if(b > 15)
                                        {
                                            // 语言代码本身带货币符号
                                            this.m_LID = LangCode.GetLangCode(new string(cs, prev, start - prev));
                                            return start + 1;
                                        }
                                        this.m_LID <<= 4;
                                        this.m_LID += (short)b;                                        
                    
                                        ++ip;
                                        if(ip == start)
                                        {
                                            return start + 1;
                                        }
                                            
                                        b = this.ParseHex(cs[ip]);
                                        if(b > 15)
                                        {
                                            // 语言代码本身带货币符号
                                            this.m_LID = LangCode.GetLangCode(new string(cs, prev, start - prev));
                                            return start + 1;
                                        }
                                        this.m_LID <<= 4;
                                        this.m_LID += (short)b;
                                    }
                                    return start + 1;
                                }
                            case '-':
                                {
                                    // The first '-' ends the literal part; the text that sets
                                    // m_LID starts after it.
                                    if(first)
                                    {
                                        this.AppendQuotedChars(sb, cs, prev, start, progPattern);
                                        first = false;
                                        start++;
                                        prev = start;
                                    }
                                    else
                                    {
                                        start++;
                                        minus = true;
                                    }
                                    break;
                                }
                            default:
                                {
                                    start++;
                                    break;
                                }
                        }
                    }
                    break;
                }
            // Matches Cyan], or Color followed by one or two digits and ']'.
            case 'C':
            case 'c':
                {
                    if(start + 4 < end)
                    {
                        switch(cs[start + 1])
                        {
                        // 青色
                        case 'Y':
                        case 'y':
                            {
                                if(cs[start + 4] == ']' &&
                                    (cs[start + 2] | 0x20) == 'a' &&
                                    (cs[start + 3] | 0x20) == 'n')
                                {
                                    this.InitColor(System.Drawing.Color.Cyan);
                                    return start + 5;
                                }
                                break;
                            }
                        case 'O':
                        case 'o':
                            {
                                // ColorX
                                if(start + 6 < end &&
                                    (cs[start + 2] | 0x20) == 'l' &&
                                    (cs[start + 3] | 0x20) == 'o' &&
                                    (cs[start + 4] | 0x20) == 'r')
                                {
                                    start += 5;
                                    if(cs[start] >= '0' && cs[start] <= '9')
                                    {
                                        int index = cs[start] - '0';
                                        start++;
                                        if(cs[start] >= '0' && cs[start] <= '9')
                                        {
                                            index = index * 10 + (cs[start] - '0');
                                            start++;
                                        }
                                        // Only indexes 1 to 56 are taken. The color comes from
                                        // FormatRelInfo's index color provider when there is one,
                                        // else from the built-in default table. Color0] or
                                        // Color57] set nothing and fall through to the scan for
                                        // ']'.
                                        if(cs[start] == ']' && index > 0 && index < 57)
                                        {
                                            // 默认颜色为国际模式的最常用颜色
                                            if(FormatRelInfo.IndexColorProvider != null)
                                            {
                                                this.InitColor(FormatRelInfo.IndexColorProvider.GetColor(index));
                                            }
                                            else
                                            {
                                                this.InitColor(IndexedColorProviderStatic.GetDefaultColor(index));
                                            }
                                            return start + 1;
                                        }
                                    }
                                }
                                break;
                            }
                        }
                    }
                    break;
                }
            case 'B':
            case 'b':
                {
                    if(start + 4 < end)
                    {
                        // Blue] and Black] share the Bl prefix; start is advanced twice here, so
                        // the offsets below count from the third character.
                        start++;
                        switch(cs[start])
                        {
                        case 'l':
                        case 'L':
                            {
                                start++;

                                switch(cs[start])
                                {
                                case 'U':
                                case 'u':
                                    {
                                        // Blue
                                        if(cs[start + 2] == ']' &&
                                            (cs[start + 1] | 0x20) == 'e')
                                        {
                                            this.InitColor(System.Drawing.Color.Blue);
                                            return start + 3;
                                        }
                                        break;
                                    }
                                case 'A':
                                case 'a':
                                    {
                                        // Black
                                        if(start + 3 < end &&
                                            cs[start + 3] == ']' &&
                                            (cs[start + 1] | 0x20) == 'c' &&
                                            (cs[start + 2] | 0x20) == 'k')
                                        {
                                            this.InitColor(System.Drawing.Color.Black);
                                            return start + 4;
                                        }
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                    break;
                }
            // Green], Red], White], Yellow] and Magenta] each require ']' directly after the name
            // and return the index following it.
            case 'G':
            case 'g':
                {
                    // Green
                    if(start + 5 < end &&
                        cs[start + 5] == ']' &&
                        (cs[start + 1] | 0x20) == 'r' &&
                        (cs[start + 2] | 0x20) == 'e' &&
                        (cs[start + 3] | 0x20) == 'e' &&
                        (cs[start + 4] | 0x20) == 'n')
                    {
                        this.InitColor(System.Drawing.Color.Green);
                        return (start + 6);
                    }
                    break;
                }
            case 'M':
            case 'm':
                {
                    // Magenta
                    if(TryMagenta(cs, start, end))
                    {
                        return start + 8;
                    }
                    break;
                }
            case 'R':
            case 'r':
                {
                    // Red
                    if(start + 3 < end &&
                        cs[start + 3] == ']' &&
                        (cs[start + 1] | 0x20) == 'e' &&
                        (cs[start + 2] | 0x20) == 'd')
                    {
                        this.InitColor(System.Drawing.Color.Red);
                        return start + 4;
                    }
                    break;
                }
            case 'W':
            case 'w':
                {
                    // White
                    if(start + 5 < end &&
                        cs[start + 5] == ']' &&
                        (cs[start + 1] | 0x20) == 'h' &&
                        (cs[start + 2] | 0x20) == 'i' &&
                        (cs[start + 3] | 0x20) == 't' &&
                        (cs[start + 4] | 0x20) == 'e')
                    {
                        this.InitColor(System.Drawing.Color.White);
                        return start + 6;
                    }
                    break;
                }
            case 'Y':
            case 'y':
                {
                    if(start + 6 < end &&
                        cs[start + 6] == ']' &&
                        (cs[start + 1] | 0x20) == 'e' &&
                        (cs[start + 2] | 0x20) == 'l' &&
                        (cs[start + 3] | 0x20) == 'l' &&
                        (cs[start + 4] | 0x20) == 'o' &&
                        (cs[start + 5] | 0x20) == 'w')
                    {
                        this.InitColor(System.Drawing.Color.Yellow);
                        return start + 7;
                    }
                    break;
                }
            case 'D':
            case 'd':
                {
                    // DBNum
                    if(start + 6 < end &&
                        cs[start + 6] == ']' &&
                        (cs[start + 1] | 0x20) == 'b' &&
                        (cs[start + 2] | 0x20) == 'n' &&
                        (cs[start + 3] | 0x20) == 'u' &&
                        (cs[start + 4] | 0x20) == 'm' &&
                        cs[start + 5] > '0' && cs[start + 5] < '4')
                    {
                        // The digit 1 to 3 is ORed into the two low bits; e.g. DBNum2] sets the
                        // value 2 and returns the index past ']'.
                        m_Options |= (byte)(cs[start + 5] - '0');
                        return (start + 7);
                    }
                    break;
                }
            default:
                {
                    // Non-ASCII color tags are matched by code point. Two characters ending in the
                    // same second character map to red, green, blue, black, yellow or white;
                    // another two-character pair maps to magenta, and a three-character tag maps
                    // to cyan.
                    if((start + 2) < end)
                    {
                        // 中文颜色
                        // 两个汉字的中文颜色
                        if(cs[start + 2] == ']')
                        {
                            if(cs[start + 1] == 0x8272)
                            {
                                switch(cs[start])
                                {
                                case (char)0x7EA2:
                                    this.InitColor(System.Drawing.Color.Red);
                                    return (start + 3);
                                case (char)0x7EFF:
                                    this.InitColor(System.Drawing.Color.Green);
                                    return (start + 3);
                                case (char)0x84DD:
                                    this.InitColor(System.Drawing.Color.Blue);
                                    return (start + 3);
                                case (char)0x9ED1:
                                    this.InitColor(System.Drawing.Color.Black);
                                    return (start + 3);
                                case (char)0x9EC4:
                                    this.InitColor(System.Drawing.Color.Yellow);
                                    return (start + 3);
                                case (char)0x767D:
                                    this.InitColor(System.Drawing.Color.White);
                                    return (start + 3);
                                }
                            }
                            // 洋红
                            else if(cs[start] == (char)0x6D0B && cs[start + 1] == (char)0x7EA2)
                            {
                                this.InitColor(System.Drawing.Color.Magenta);
                                return (start + 3);
                            }
                        }
                        else if((start + 3) < end && cs[start + 3] == ']' && cs[start + 2] == 0x8272)
                        {
                            // 蓝绿色
                            if(cs[start] == 0x84DD && cs[start + 1] == 0x7EFF)
                            {
                                this.InitColor(System.Drawing.Color.Cyan);
                                return start + 4;
                            }
                        }
                    }
                    break;
                }
            }
            // Unrecognized or partly matched tags are skipped up to and including ']'; without one
            // the result is end.
            while(start < end)
            {
                if(cs[start] == ']')
                {
                    return start + 1;
                }
                ++start;
            }
            return start;
        }

        /// <summary>
        /// Returns 0 to 15 for a hex digit of either case and 16 for anything else, which callers
        /// test with b &gt; 15.
        /// </summary>
        private byte ParseHex(char c)
        {
            switch(c)
            {
            case '0':
                return 0x00;
            case '1':
                return 0x01;
            case '2':
                return 0x02;
            case '3':
                return 0x03;
            case '4':
                return 0x04;
            case '5':
                return 0x05;
            case '6':
                return 0x06;
            case '7':
                return 0x07;
            case '8':
                return 0x08;
            case '9':
                return 0x09;
            case 'A':
            case 'a':
                return 0x0A;
            case 'B':
            case 'b':
                return 0x0B;
            case 'C':
            case 'c':
                return 0x0C;
            case 'D':
            case 'd':
                return 0x0D;
            case 'E':
            case 'e':
                return 0x0E;
            case 'F':
            case 'f':
                return 0x0F;
            }
            return 0x10;
        }

        /// <summary>
        /// Checks for Magenta] from start and sets the color on a match; the caller then returns
        /// start + 8, past the ']'.
        /// </summary>
        internal bool TryMagenta(char[] cs, int start, int end)
        {
            if(start + 7 < end &&
                cs[start + 7] == ']' &&
                (cs[start + 1] | 0x20) == 'a' &&
                (cs[start + 2] | 0x20) == 'g' &&
                (cs[start + 3] | 0x20) == 'e' &&
                (cs[start + 4] | 0x20) == 'n' &&
                (cs[start + 5] | 0x20) == 't' &&
                (cs[start + 6] | 0x20) == 'a')
            {
                this.InitColor(System.Drawing.Color.Magenta);
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Writes cs[start, end) into sb as pattern literal text; nothing happens for a null
        /// builder or an empty range. With progPattern set, PalDateTimeUtil quotes the text.
        /// Otherwise each run without double quotes is wrapped in quotes, and each double quote is
        /// written as a backslash followed by a quote. Example: ab"c yields "ab"\""c".
        /// </summary>
        private void AppendQuotedChars(StringBuilder sb, char[] cs, int start, int end, bool progPattern)
        {
            if(start < end && sb != null)
            {
                if(progPattern)
                {
                    Internal.Porting.PalDateTimeUtil.AppendQuotedChars(sb, cs, start, end);
                }
                else
                {
                    int i = start;
                    for(; start < end; start++)
                    {
                        if(cs[start] == '\"')
                        {
                            if(start > i)
                            {
                                sb.Append('\"');
                                sb.Append(cs, i, start - i);
                                sb.Append('\"');
                            }
                            sb.Append("\\\"");
                            i = start + 1;
                        }
                    }
                    if(i < end)
                    {
                        sb.Append('\"');
                        sb.Append(cs, i, end - i);
                        sb.Append('\"');
                    }
                }
            }
        }
        
        
	#region 私有成员
		/// <summary>
		/// Set only by the $ tag; stays 0 until one is parsed.
		/// </summary>
		private short m_LID = 0;
        
		/// <summary>
		/// Bit layout: bits 0-1 hold the DBNum level, bit 2 Hijrah, bits 3-26 the RGB color and bit
		/// 31 the has-color flag; zero means a plain pattern.
		/// </summary>
		private int m_Options = 0;
        private const int MASK_HASCOLOR = unchecked((int)0x80000000);
        private const int MASK_DBNUM = 0x00000003;
        private const int MASK_HIJRAH = 0x00000004;
        private string m_Pattern;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private FormatRelInfo m_FormatRelInfo;

        /// <summary>
        /// Cached instance, created by the DBNumDigitFormatter getter.
        /// </summary>
        private DBNumDigitFormatter m_DBNumFmt;
	#endregion

        
        /// <summary>
        /// Starts with all options zero, so IsPlain is true until a tag is parsed.
        /// </summary>
        public CellsFormatterParams()
        {
        }
    }
}
