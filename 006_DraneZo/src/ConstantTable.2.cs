/*
 * Wraps a font metrics source at one fixed size to answer width, kerning, ascent, descent and
 * glyph questions, and keeps lists of fallback family names. ConstantTable keeps what its
 * constructor is given: family name, descriptor, metrics source, point size and weight. Most
 * metric getters pass the point size to the source and divide by 1000. MeasureString adds up
 * MeasureChar, which runs through IsMappable, ResolveGlyph and GetAdvanceWidth. GetOrCreateFont
 * builds a StyledFont on its first call and returns the cached one after that, and the visitor and
 * lookup members forward to the metrics source when it implements those interfaces.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

/// <summary>
/// Apart from the lazily built styledFont, nothing changes after construction. The size is held as
/// an integer that GetOrCreateFont divides by 1000f to get the float font size.
/// </summary>
internal sealed class ConstantTable : IExpressionVisitor, ITableLookup
{
    /// <summary>
    /// ResolveGlyph compares each table-mapped character with this value and treats a match as not
    /// found.
    /// </summary>
    private char missingGlyph;

    private string name;

    private CacheKey3 descriptor;

    private int pointSize;

    private int weight;

    private IFontTable fontTable;

    private StyledFont styledFont;

    /// <summary>
    /// GetOrCreateFont sets the bold style for any descriptor weight of 600 or more.
    /// ExtraBoldWeight and BoldWeight therefore give bold, while RegularWeight and LightWeight do
    /// not.
    /// </summary>
    public static int ExtraBoldWeight = 800;

    public static int BoldWeight = 700;

    public static int RegularWeight = 400;

    public static int LightWeight = 200;

    public static string DefaultFamilyName = StringTable5.Lookup(-844725559);

    /// <summary>
    /// GetOrCreateFont compares the descriptor's secondary name against these same two lookups to
    /// decide on italic style.
    /// </summary>
    public static string ItalicStyleName = StringTable5.Lookup(-844748461);

    public static string ObliqueStyleName = StringTable5.Lookup(-844711875);

    public static string FallbackFamilyName = StringTable5.Lookup(-843829670);

    public static int DefaultCharset = 0;

    public static int DefaultFlags = 131;

    public static int DefaultPitchFamily = 97;

    /// <summary>
    /// Static fields initialize in textual order, so this must stay below DefaultFamilyName,
    /// RegularWeight, DefaultPitchFamily and DefaultCharset. If it moved above them it would read
    /// null and 0 instead of their values.
    /// </summary>
    public static CacheKey3 DefaultDescriptor = new CacheKey3(StringTable5.Lookup(-844701766), DefaultFamilyName, RegularWeight, DefaultPitchFamily, DefaultCharset);

    // Constructor
    public ConstantTable(string a, CacheKey3 b, IFontTable c, int d, int e)
    {
        // The arguments are stored without checks, and the metric getters dereference fontTable
        // directly.
        this.name = a;
        this.descriptor = b;
        this.fontTable = c;
        this.pointSize = d;
        this.weight = e;
    }

    internal StyledFont GetOrCreateFont()
    {
        // The font is built once. Every later call returns the same instance whatever happens to
        // the metrics source.
        if (this.styledFont == null)
        {
            CacheKey3 key = this.GetDescriptor();
            // The bits follow System.Drawing.FontStyle, where 1 is Bold and 2 is Italic. For
            // example, weight 700 with an italic secondary name gives 3, Bold | Italic.
            byte b = 0;
            int num = key.GetMajor();
            string text = key.GetSecondaryName();
            bool flag = (text == StringTable5.Lookup(-844748461)) || (text == StringTable5.Lookup(-844711875));
            if (flag)
            {
                b |= 2;
            }
            bool flag2 = num >= 600;
            if (flag2)
            {
                b |= 1;
            }
            // The catalog is searched by the metrics source's current value, not by this.name.
            string text2 = this.GetMetricsSource().GetCurrentValue();
            FontData2 fontData = FontCatalog.cjae().cjal(text2, text, num);
            bool flag3 = fontData != null;
            if (flag3)
            {
                // The point size is divided by 1000f, so 12000 becomes a size of 12f.
                this.styledFont = new StyledFont(((float)this.GetPointSize()) / 1000f, (FontStyle)b, fontData);
            }
            else
            {
                // When the catalog has no match, two pairs of family names are swapped for
                // substitutes before the default factory is asked. Any other name is passed on
                // unchanged.
                bool flag4 = text2 == StringTable5.Lookup(-845036433) || text2 == StringTable5.Lookup(-844715910);
                if (flag4)
                {
                    text2 = StringTable5.Lookup(-844999423);
                }
                else
                {
                    bool flag5 = text2 == StringTable5.Lookup(-845036462) || text2 == StringTable5.Lookup(-844715814);
                    if (flag5)
                    {
                        text2 = StringTable5.Lookup(-844769507);
                    }
                }
                // The factory receives the possibly substituted name together with its normalized
                // form.
                this.styledFont = FontFactory.GetDefault().bpwc(text2, ((float)this.GetPointSize()) / 1000f, (FontStyle)b, PrivateUseCharacters.NormalizeName(text2));
            }
        }
        return this.styledFont;
    }

    public IFontTable GetMetricsSource()
    {
        return this.fontTable;
    }

    /// <summary>
    /// Each metric asks the source for a value at pointSize and divides by 1000 with integer
    /// division, which truncates toward zero: 9500 becomes 9 and -2750 becomes -2.
    /// </summary>
    public int GetAscent()
    {
        return this.fontTable.__nb0fc2fafe8608db00e071bf7(this.pointSize) / 1000;
    }

    public int GetDescent()
    {
        return this.fontTable.ToCode(this.pointSize) / 1000;
    }

    public int GetLineGap()
    {
        return this.fontTable.__ncbf621cc135c53e1aedff5ce(this.pointSize) / 1000;
    }

    public int GetCapHeight()
    {
        return this.fontTable.Negate(this.pointSize) / 1000;
    }

    public int GetXHeight()
    {
        return this.fontTable.Scale(this.pointSize) / 1000;
    }

    public string GetFamilyName()
    {
        return this.name;
    }

    public CacheKey3 GetDescriptor()
    {
        return this.descriptor;
    }

    public int GetPointSize()
    {
        return this.pointSize;
    }

    public int GetWeight()
    {
        return this.weight;
    }

    public int GetUnderlineOffset()
    {
        return this.fontTable.Shift(this.pointSize) / 1000;
    }

    /// <summary>
    /// Returns the source's IsEmpty flag as is. GetKerningTable reads the same flag to choose
    /// between its two results.
    /// </summary>
    public bool HasKerningTable()
    {
        return this.fontTable.IsEmpty();
    }

    public Dictionary<int, Dictionary<int, int>> GetKerningTable()
    {
        // When the source's IsEmpty is false, a new empty map comes back and every kerning lookup
        // yields zero. When it is true, the source's transition table is used, keyed first by the
        // left character and then by the right.
        bool num = !this.fontTable.IsEmpty();
        Dictionary<int, Dictionary<int, int>> result;
        if (num)
        {
            result = new Dictionary<int, Dictionary<int, int>>();
        }
        else
        {
            result = this.fontTable.GetTransitionTable();
        }
        return result;
    }

    /// <summary>
    /// Finds the row for the first character, then the value for the second, and scales it by the
    /// point size over 1000: a value of -50 at pointSize 12000 gives -600. A missing row, a null
    /// row or a missing pair gives 0. GetKerningTable runs on every call.
    /// </summary>
    public int GetKerningAdjustment(char a, char b)
    {
        bool flag = this.GetKerningTable().TryGetValue(a, out Dictionary<int, int> dictionary) && dictionary != null;
        if (flag)
        {
            bool flag2 = dictionary.TryGetValue(b, out int num);
            if (flag2)
            {
                int result = num * this.GetPointSize() / 1000;
                return result;
            }
        }
        return 0;
    }

    /// <summary>
    /// Codes of 65536 or more, and codes from 55296 through 57343, the UTF-16 surrogate range,
    /// give 0 for either character. Every other value is narrowed to char and passed to the
    /// char overload.
    /// </summary>
    public int GetKerningAdjustment(int a, int b)
    {
        int result;
        bool flag = a >= 65536;
        if (flag)
        {
            result = 0;
        }
        else
        {
            bool flag2 = a < 55296 || a > 57343;
            if (flag2)
            {
                bool flag3 = b >= 65536;
                if (flag3)
                {
                    result = 0;
                }
                else
                {
                    bool flag4 = b >= 55296 && b <= 57343;
                    if (flag4)
                    {
                        result = 0;
                    }
                    else
                    {
                        result = this.GetKerningAdjustment((char)a, (char)b);
                    }
                }
            }
            else
            {
                result = 0;
            }
        }
        return result;
    }

    /// <summary>
    /// Combine gives the source's advance for the glyph at pointSize. The float division then
    /// truncates toward zero, so 7499 yields 7.
    /// </summary>
    public int GetAdvanceWidth(int a)
    {
        return (int)((float)this.fontTable.Combine(a, this.pointSize) / 1000f);
    }

    public char ResolveGlyph(char a)
    {
        // A LexerBase source maps characters itself.
        bool flag = this.fontTable is LexerBase;
        char result;
        if (flag)
        {
            result = ((LexerBase)this.fontTable).TransformChar(a);
        }
        else
        {
            // For any other source, characters go through a fixed named table. An unmapped result
            // becomes LexerBase.Separator rather than the input character.
            char c = NamedTable.FromName(StringTable5.Lookup(-845039054)).TransformChar(a);
            bool flag2 = c != this.missingGlyph;
            if (flag2)
            {
                a = c;
            }
            else
            {
                a = LexerBase.Separator;
            }
            result = a;
        }
        return result;
    }

    /// <summary>
    /// For non-LexerBase sources this uses the same table as ResolveGlyph, so a character counts as
    /// mappable exactly when the table maps it to a nonzero char.
    /// </summary>
    public bool IsMappable(char a)
    {
        bool flag = this.fontTable is LexerBase;
        bool result;
        if (flag)
        {
            result = ((LexerBase)this.fontTable).IsValidChar(a);
        }
        else
        {
            result = NamedTable.FromName(StringTable5.Lookup(-845039054)).TransformChar(a) > '\0';
        }
        return result;
    }

    /// <summary>
    /// Formats the family name and point size inside braces, for example {name,12000}.
    /// </summary>
    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append('{');
        stringBuilder.Append(this.name);
        stringBuilder.Append(',');
        stringBuilder.Append(this.pointSize);
        stringBuilder.Append('}');
        return stringBuilder.ToString();
    }

    public int MeasureChar(char a)
    {
        int num;
        // Line feed, carriage return, tab and no-break space all measure as a normal space. The
        // embedding and override controls U+202A to U+202E measure zero.
        bool flag = a == '\n' || a == '\r' || a == '\t' || a == '\u00A0';
        if (flag)
        {
            num = this.MeasureChar(' ');
        }
        else if (a >= '\u202A' && a <= '\u202E')
        {
            num = 0;
        }
        else
        {
            if (this.IsMappable(a))
            {
                num = this.GetAdvanceWidth(this.ResolveGlyph(a));
            }
            else
            {
                num = -1;
            }
            // A width of zero or less, including the -1 given to an unmappable character, falls
            // back to widths derived from the point size. With pointSize 12000, U+2004 gives 4000,
            // U+2005 3000, U+2006 2000, U+2009 2400 and U+200A 1200. A plain space falls back to
            // the full point size.
            if (num <= 0)
            {
                int num2 = this.GetPointSize();
                int num3 = num2 / 2;
                if (a == ' ')
                {
                    num = num2;
                }
                else if (a == '\u2000')
                {
                    num = num3;
                }
                else if (a == '\u2001')
                {
                    num = num2;
                }
                else if (a == '\u2002')
                {
                    num = num2 / 2;
                }
                else if (a == '\u2003')
                {
                    num = this.GetPointSize();
                }
                else if (a == '\u2004')
                {
                    num = num2 / 3;
                }
                else if (a == '\u2005')
                {
                    num = num2 / 4;
                }
                else if (a == '\u2006')
                {
                    num = num2 / 6;
                }
                else if (a == '\u2007')
                {
                    // U+2007 and U+2008 take the widths of the digit zero and the full stop. The
                    // recursion ends, because neither of those characters reaches this branch
                    // again.
                    num = this.MeasureChar('0');
                }
                else if (a == '\u2008')
                {
                    num = this.MeasureChar('.');
                }
                else if (a == '\u2009')
                {
                    num = num2 / 5;
                }
                else if (a == '\u200A')
                {
                    num = num2 / 10;
                }
                else if (a == '\u200B')
                {
                    num = 0;
                }
                else if (a == '\u202F')
                {
                    // The narrow no-break space is half a space, the ideographic space is two
                    // spaces, and the zero-width marks measure zero.
                    num = this.MeasureChar(' ') / 2;
                }
                else if (a == '\u2060')
                {
                    num = 0;
                }
                else if (a == '\u3000')
                {
                    num = this.MeasureChar(' ') * 2;
                }
                else if (a == '\uFEFF')
                {
                    num = 0;
                }
                else
                {
                    // Any other character keeps the font's own advance, even when that is zero or
                    // negative.
                    num = this.GetAdvanceWidth(this.ResolveGlyph(a));
                }
            }
        }
        return num;
    }

    public int MeasureChar(int a)
    {
        // Code points of 65536 or more are not measured and return -1, so callers must allow for
        // that value.
        bool flag = a < 65536;
        int result;
        if (flag)
        {
            result = this.MeasureChar((char)a);
        }
        else
        {
            result = -1;
        }
        return result;
    }

    public int MeasureString(string a)
    {
        // A null string measures 0.
        bool flag = a == null;
        int result;
        if (flag)
        {
            result = 0;
        }
        else
        {
            int length = a.Length;
            int num = 0;
            char[] array = a.ToCharArray(0, length);
            // Each UTF-16 unit is measured on its own, so a surrogate pair counts as the sum of
            // its two halves. No kerning is added between neighbours.
            for (int i = 0; i < length; i++)
            {
                num += this.MeasureChar(array[i]);
            }
            result = num;
        }
        return result;
    }

    public bool IsStrict()
    {
        // This and the members below forward to the metrics source when it implements
        // IExpressionVisitor or ITableLookup. Otherwise IsStrict and IsEmpty answer false and the
        // rest throw NotSupportedException.
        bool flag = this.fontTable is IExpressionVisitor;
        bool result;
        if (flag)
        {
            IExpressionVisitor visitor = (IExpressionVisitor)this.fontTable;
            result = visitor.IsStrict();
        }
        else
        {
            result = false;
        }
        return result;
    }

    public ICharSequence VisitMember(ICharSequence a, string b, string c)
    {
        bool flag = this.fontTable is IExpressionVisitor;
        ICharSequence result;
        if (flag)
        {
            IExpressionVisitor visitor = (IExpressionVisitor)this.fontTable;
            result = visitor.VisitMember(a, b, c);
        }
        else
        {
            throw new NotSupportedException();
        }
        return result;
    }

    public ICharSequence VisitCall(ICharSequence a, int[][] b, string c, string d)
    {
        bool flag = this.fontTable is IExpressionVisitor;
        ICharSequence result;
        if (flag)
        {
            IExpressionVisitor visitor = (IExpressionVisitor)this.fontTable;
            result = visitor.VisitCall(a, b, c, d);
        }
        else
        {
            throw new NotSupportedException();
        }
        return result;
    }

    public bool IsEmpty()
    {
        bool flag = this.fontTable is ITableLookup;
        bool result;
        if (flag)
        {
            ITableLookup lookup = (ITableLookup)this.fontTable;
            result = lookup.IsEmpty();
        }
        else
        {
            result = false;
        }
        return result;
    }

    public int[][] __nfb5278cefb20415b395b5408(ICharSequence a, string b, string c, int d)
    {
        bool flag = this.fontTable is ITableLookup;
        int[][] result;
        if (flag)
        {
            ITableLookup lookup = (ITableLookup)this.fontTable;
            result = lookup.__nfb5278cefb20415b395b5408(a, b, c, d);
        }
        else
        {
            throw new NotSupportedException();
        }
        return result;
    }

    public int[][] __nfb5278cefb20415b395b5408(ICharSequence a, string b, string c)
    {
        // Supplies this instance's pointSize as the size argument.
        return this.__nfb5278cefb20415b395b5408(a, b, c, this.pointSize);
    }
}

/// <summary>
/// Keeps fixed fallback family name lists in fields inherited from ElementNode7. The constructor
/// fills them anew for each instance.
/// </summary>
internal sealed class FontFallbackTable : ElementNode7
{
    private ILayoutEngine2 layoutEngine;

    /// <summary>
    /// Each instance creates one path, and GetOutlinePath hands out this same object on every call,
    /// so all callers share it and see one another's changes.
    /// </summary>
    private GraphicsPath outlinePath = new GraphicsPath();

    public FontFallbackTable()
    {
        // Each list copies its array, so the lists are independent and growable and keep the order
        // written. Their sizes are 5, 3, 7, 5, 2, 3, 4, 10, 59 and 7.
        eggs = new List<string>(new string[5]
        {
            StringTable5.Lookup(-844942376),
            StringTable5.Lookup(-845128887),
            StringTable5.Lookup(-844942358),
            StringTable5.Lookup(-844942458),
            StringTable5.Lookup(-845007707)
        });
        eggt = new List<string>(new string[3] { StringTable5.Lookup(-844942432), StringTable5.Lookup(-844710593), StringTable5.Lookup(-844728507) });
        eggu = new List<string>(new string[7]
        {
            StringTable5.Lookup(-844863555),
            StringTable5.Lookup(-844991426),
            StringTable5.Lookup(-844749298),
            StringTable5.Lookup(-844994159),
            StringTable5.Lookup(-844942560),
            StringTable5.Lookup(-844942542),
            StringTable5.Lookup(-844991376)
        });
        eggv = new List<string>(new string[5]
        {
            StringTable5.Lookup(-844785490),
            StringTable5.Lookup(-844755262),
            StringTable5.Lookup(-844737760),
            StringTable5.Lookup(-844715379),
            StringTable5.Lookup(-844939683)
        });
        eggw = new List<string>(new string[2] { StringTable5.Lookup(-844939893), StringTable5.Lookup(-844939862) });
        egha = new List<string>(new string[3] { StringTable5.Lookup(-844927872), StringTable5.Lookup(-844927847), StringTable5.Lookup(-844927824) });
        eghb = new List<string>(new string[4] { StringTable5.Lookup(-844728622), StringTable5.Lookup(-843662724), StringTable5.Lookup(-844710217), StringTable5.Lookup(-844730255) });
        eghc = new List<string>(new string[10]
        {
            StringTable5.Lookup(-843662835),
            StringTable5.Lookup(-843662819),
            StringTable5.Lookup(-843662804),
            StringTable5.Lookup(-845018182),
            StringTable5.Lookup(-845018118),
            StringTable5.Lookup(-845018216),
            StringTable5.Lookup(-845015973),
            StringTable5.Lookup(-843662789),
            StringTable5.Lookup(-845015959),
            StringTable5.Lookup(-843662647)
        });
        // This is the largest list, with 59 names.
        eghd = new List<string>(new string[59]
        {
            StringTable5.Lookup(-844704610),
            StringTable5.Lookup(-844725610),
            StringTable5.Lookup(-844737006),
            StringTable5.Lookup(-844954574),
            StringTable5.Lookup(-844954430),
            StringTable5.Lookup(-844749415),
            StringTable5.Lookup(-844954384),
            StringTable5.Lookup(-844954414),
            StringTable5.Lookup(-844699977),
            StringTable5.Lookup(-844954474),
            StringTable5.Lookup(-844736985),
            StringTable5.Lookup(-844736982),
            StringTable5.Lookup(-844736966),
            StringTable5.Lookup(-844685118),
            StringTable5.Lookup(-844954106),
            StringTable5.Lookup(-844722672),
            StringTable5.Lookup(-844954082),
            StringTable5.Lookup(-844954069),
            StringTable5.Lookup(-844736820),
            StringTable5.Lookup(-844953949),
            StringTable5.Lookup(-844953935),
            StringTable5.Lookup(-844736801),
            StringTable5.Lookup(-844736787),
            StringTable5.Lookup(-844704587),
            StringTable5.Lookup(-844675621),
            StringTable5.Lookup(-844736771),
            StringTable5.Lookup(-844736884),
            StringTable5.Lookup(-844736871),
            StringTable5.Lookup(-844675711),
            StringTable5.Lookup(-844675666),
            StringTable5.Lookup(-844955338),
            StringTable5.Lookup(-844955222),
            StringTable5.Lookup(-844738376),
            StringTable5.Lookup(-844955204),
            StringTable5.Lookup(-844954895),
            StringTable5.Lookup(-844955008),
            StringTable5.Lookup(-844954977),
            StringTable5.Lookup(-844711913),
            StringTable5.Lookup(-844954746),
            StringTable5.Lookup(-844736617),
            StringTable5.Lookup(-844738436),
            StringTable5.Lookup(-844952416),
            StringTable5.Lookup(-844952225),
            StringTable5.Lookup(-844952210),
            StringTable5.Lookup(-844994138),
            StringTable5.Lookup(-844952197),
            StringTable5.Lookup(-844952300),
            StringTable5.Lookup(-844952276),
            StringTable5.Lookup(-844952121),
            StringTable5.Lookup(-844952111),
            StringTable5.Lookup(-844952087),
            StringTable5.Lookup(-844957277),
            StringTable5.Lookup(-844951961),
            StringTable5.Lookup(-844738505),
            StringTable5.Lookup(-844951609),
            StringTable5.Lookup(-844673553),
            StringTable5.Lookup(-844738328),
            StringTable5.Lookup(-844738389),
            StringTable5.Lookup(-844673622)
        });
        eghe = new List<string>(new string[7]
        {
            StringTable5.Lookup(-844916108),
            StringTable5.Lookup(-843662628),
            StringTable5.Lookup(-843662613),
            StringTable5.Lookup(-843662713),
            StringTable5.Lookup(-843662698),
            StringTable5.Lookup(-843662683),
            StringTable5.Lookup(-843662671)
        });
    }

    public override ILayoutEngine2 GetLayoutEngine()
    {
        return this.layoutEngine;
    }

    public override GraphicsPath GetOutlinePath()
    {
        return this.outlinePath;
    }
}
