/*
 * Turns CSS-style text into Aspose.Cells style settings: colors, horizontal and vertical
 * alignment, underline, background patterns and number formats, plus helpers that undo hex
 * escapes. ParseColor and ParseColorWithFallback both funnel into ParseColorWithChannels, which
 * also feeds the two pattern-and-color methods. ApplyNumberFormat falls back to ParseString for
 * custom formats. The only shared state is the static color regex, built once and read by every
 * color parse; each other method works only on its arguments.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Drawing;
using Aspose.Cells;

internal sealed class StyleParser
{
    /// <summary>
    /// Matches only integer rgb( or rgba( text with exactly three components and no space after the
    /// opening bracket; anything else, including rgba with an alpha value, falls to the manual
    /// branches below.
    /// </summary>
    private static Regex _regColor = new Regex("^rgba?\\((\\d+),\\s*(\\d+),\\s*(\\d+)\\)$");
    public static string ReadTextFile(FileStream fs, Encoding encoding)
    {
        // Reads from the stream's current position to its end using the given encoding.
        return new StreamReader(fs, encoding).ReadToEnd();
    }

    /// <summary>
    /// Replaces each _xHHHH_ sequence of four hex digits with that character, copying everything
    /// else as is. For "_x0041_B": at i=0 str[1] is 'x' and str[6] is '_', so "0041" gives 'A', i
    /// jumps to 6, the loop moves to 7 and 'B' is copied, giving "AB".
    /// </summary>
    public static string UnescapeHexCharacters(string str)
    {
        int i,k;
		StringBuilder sb = new StringBuilder();
		
		// A single leading double underscore is removed before scanning.
		if (str.StartsWith("__"))
        {
			
			str = str.Substring(2);
		}

        char c;
        int l = str.Length;
        for (i = 0; i < l; i++)
        {
            c = str[i];
            if (c == '_' && i + 6 < l && str[i + 1] == 'x' && str[i + 6] == '_')
            {
                bool flag = true;
                StringBuilder sbok = new StringBuilder();
                for (k = i + 2; k < (i + 6); k++)
                {
                    // IsLetterOrDigit accepts only hexadecimal digits, so the base-16 conversion
                    // below always gets four valid digits.
                    if (!IsLetterOrDigit(str[k]))
                    {
                        flag = false;
                        break;
                    }
                    else
                    {
                        sbok.Append(str[k]);
                    }
                }

                if (flag)
                {
                    char ch = (char)Convert.ToInt32(sbok.ToString(), 16);
                    sb.Append(ch);
                    i += 6;
                    continue;
                }
                else
                {
                    // On a bad sequence only the underscore is emitted; scanning resumes at the
                    // next character, so the rest is copied literally.
                    sb.Append(c);
                    continue;
                }
            }
            else
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }

	/// <summary>
	/// Returns 1 for text with no '.' or '-' whose numeric value is at most Int32.MaxValue, else 0:
	/// "42" gives 1, "12.5" and "3000000000" give 0. double.Parse throws on text that is not a
	/// number.
	/// </summary>
	public static int IsPlainInt32(string value)
	{
		if (value.IndexOf('.') != -1 ||
			value.IndexOf('-') != -1) return 0;
		if (double.Parse(value) > Int32.MaxValue) return 0;
		return 1;
	}

    private static bool IsLetterOrDigit(char chcheck)
    {
        if (chcheck >= '0' && chcheck <= '9')
            return true;
        else if (chcheck >= 'a' && chcheck <= 'f')
            return true;
        else if (chcheck >= 'A' && chcheck <= 'F')
            return true;
        return false;
    }
    
    /// <summary>
    /// Filter the extra symbols in the string
    /// </summary>
    /// <param name="str"></param>
    /// <returns>Returns the string excluding the symbols.</returns>
    public static string NormalizeText(string str)
    {
		// Order matters: literal \n and \" sequences are turned into real characters first, then
		// every remaining backslash is dropped, so `a\"b` becomes `a"b`.
		return
			str.Replace("\\n", "\n")
            .Replace("\\\"", "\"")
			.Replace("\\", string.Empty);
	}

	/// <summary>
	/// A backslash opens an escape that collects up to four characters accepted by
	/// CssValueFormatter.IsAlphanumeric; the collected text is then read as a hex code and emitted
	/// as one character.
	/// </summary>
	private static string ParseString(string str)
	{
		StringBuilder sb = new StringBuilder();
		bool flag = false;
        StringBuilder sbok = new StringBuilder();

		char[] cs = str.ToCharArray();
		foreach (char c in cs)
		{
			if (c == '\\' && !flag)
			{
				flag = true;
			}
			else if (flag)
			{
				if (CssValueFormatter.IsAlphanumeric(c) && sbok.Length < 4)
				{
					sbok.Append(c);
				}
				else
				{
					// A backslash followed directly by a character that is not collected emits
					// that character alone, dropping the backslash.
					if(sbok.Length > 0)
					    sb.Append((char)Convert.ToInt32(sbok.ToString(), 16));

                    // A backslash right after collected digits closes that escape and opens the
                    // next one at once.
                    if(c=='\\' && sbok.Length>0)
                        flag = true;
                    else
                    {
                        sb.Append(c);
                        flag = false;
                    }
                    
                    // The buffer is cleared so the next escape starts empty.
                    sbok.Length = 0;
				}
			}
			else {
				sb.Append(c);
			}
		}


	    // An escape that runs to the end of the string is flushed here as hex, the same way
	    // mid-string escapes are read.
	    if (flag && sbok.Length > 0)
	    {
	        sb.Append((char) Convert.ToInt32(sbok.ToString(), 16));
	        sbok.Length = 0;
	        flag = false;
	    }


		return sb.ToString();
	}

	/// <summary>
	/// Matching is case-insensitive through ToLower; null, empty and unrecognised text all give
	/// General. The codes "0" and "1" are accepted besides the words.
	/// </summary>
	public static TextAlignmentType ParseHorizontalAlignment(string align)
	{
		if (string.IsNullOrEmpty(align)) return TextAlignmentType.General;
		string lower = align.ToLower();
		switch (lower)
		{
			case "justify":
				return TextAlignmentType.Justify;
			case "center":
				return TextAlignmentType.Center;
			case "left":
				return TextAlignmentType.Left;
			case "right":
				return TextAlignmentType.Right;
			case "folat":
				return TextAlignmentType.CenterAcross;
			case "0":
                return TextAlignmentType.Justify;
			case "1":
                return TextAlignmentType.Distributed;
            case "fill":
                return TextAlignmentType.Fill;
            case "distributed":
                return TextAlignmentType.Distributed;
		}
		return TextAlignmentType.General;
	}

	/// <summary>
	/// Same scheme as the horizontal parser: lowercase lookup, General for null, empty or unknown
	/// text, and "1" treated as distributed.
	/// </summary>
	public static TextAlignmentType ParseVerticalAlignment(string align)
	{
		if (string.IsNullOrEmpty(align)) return TextAlignmentType.General;
		string lower = align.ToLower();
		switch (lower)
		{
			case "center":
				return TextAlignmentType.Center;
			case "justify":
				return TextAlignmentType.Justify;
			case "top":
				return TextAlignmentType.Top;
			case "bottom":
				return TextAlignmentType.Bottom;
			case "distributed":
				return TextAlignmentType.Distributed;
			case "1":
				return TextAlignmentType.Distributed;
		}
		return TextAlignmentType.General;
	}

    /// <summary>
    /// Convert a FontUnderlineType enumeration value to a valid css attribute.
    /// </summary>
    public static string UnderlineToString(FontUnderlineType underline)
    {
        // Single and accounting underlines both become "underline", the two double kinds become
        // "overline", and every other value becomes "none".
        switch (underline)
        {
            case FontUnderlineType.Single:
            case FontUnderlineType.Accounting:
                return "underline";
            case FontUnderlineType.Double:
            case FontUnderlineType.DoubleAccounting:
                return "overline";
            default:
                return "none";
        }
    }

    public static void ApplyUnderline(Aspose.Cells.Font font, string type)
    {
        // Matching is case-sensitive, and any unlisted text leaves font.Underline unchanged,
        // unlike ParseUnderline, which falls back to Single.
        switch(type)
        {
            case "none":
                font.Underline = FontUnderlineType.None;
                break;

            case "underline":
                font.Underline = FontUnderlineType.Single;
                break;

            case "overline-dbl":
                font.Underline = FontUnderlineType.Double;
                break;

            case "underline-dbl":
                font.Underline = FontUnderlineType.Accounting;
                break;

            case "overline":
                font.Underline = FontUnderlineType.DoubleAccounting;
                break;
        }
    }

    public static FontUnderlineType ParseUnderline(string type)
    {
        // Unlisted text, including null, falls to the default and yields Single.
        switch (type)
        {
            case "none":
                return FontUnderlineType.None;

            case "underline":
                return FontUnderlineType.Single;

            case "overline-dbl":
                return FontUnderlineType.Double;

            case "overline":
                return FontUnderlineType.DoubleAccounting;

            case "underline-dbl":
                return FontUnderlineType.Accounting;

            default:
                return FontUnderlineType.Single;
        }
    }

    /// <summary>
    /// Parse the pattern from a css background attribute.
    /// </summary>
    /// <param name="pattern"></param>
    /// <param name="style"></param>
    public static void ApplyPattern(string pattern, Style style)
	{
		// Expects exactly two space-separated tokens, color then pattern, as in "red 50gray",
		// which sets Gray50; any other token count leaves the style unchanged, and the color token
		// is ignored here.
		string[] slist = pattern.Split(' ');
		if (slist.Length == 2)
		{
			style.Pattern = ParseBackgroundType(slist[1]);
		}
	}

    /// <summary>
    /// For "red 25gray" the pattern becomes Gray25, the foreground is parsed from "red" and the
    /// background takes defColor; for a "none" pattern the style is Solid and only the foreground
    /// takes defColor.
    /// </summary>
    public static void ApplyPatternWithColor(string pattern, Style style, Color defColor)
    {
        string[] slist = pattern.Split(' ');
        if (slist.Length == 2)
        {
            style.Pattern = ParseBackgroundType(slist[1]);

            if (pattern == "background-image")
            {
                style.ForegroundColor = defColor;
            }
            else if (slist[1] != "none")
            {
                style.ForegroundColor = ParseColor(slist[0]);
                style.BackgroundColor = defColor;
            }
            else
            {
                style.ForegroundColor = defColor;
            }
        }
    }

    /// <summary>
    /// Same two-token split as ApplyPatternWithColor, but instead of assigning defColor it records
    /// "BackgroundColor" or "Color" with backgroundlayer on sflag.
    /// </summary>
    public static void ApplyPatternToCell(string pattern, Style style, AlignmentRule sflag, string backgroundlayer)
    {
        string[] slist = pattern.Split(' ');
        if (slist.Length == 2)
        {
            style.Pattern = ParseBackgroundType(slist[1]);

            if (pattern == "background-image")
            {
                sflag.SetNode("Color", backgroundlayer);
            }
            else if (slist[1] != "none")
            {
                style.ForegroundColor = ParseColor(slist[0]);
                sflag.SetNode("BackgroundColor", backgroundlayer);
            }
            else
            {
                sflag.SetNode("Color", backgroundlayer);
            }
        }
    }

	public static Color ParseColor(string color)
    {
        // White is the default that rgba alpha blending mixes into.
        return ParseColorWithFallback(color, Color.White);
    }

    /// <summary>
    /// rgb()/rgba()/ColorName to Argb
    /// </summary>
    /// <param name="color">CSS color styles</param>
    /// <param name="defColor">Set default color</param>
    /// <returns>Specific Color type</returns>
    public static Color ParseColorWithFallback(string color, Color defColor)
    {
        return ParseColorWithChannels(color, defColor, null);
    }

    public static Color ParseColorWithChannels(string color, Color defColor, int[] rgba)
    {
        // Null input returns Color.Empty before rgba is touched.
        if (color == null)
            return Color.Empty;

        if (rgba != null) ArrayUtil.FillInts(rgba, 0, 3, -1);
        // Important markers are removed first, so "red !important" parses as "red"; text left
        // empty returns Color.Empty.
        color = color.Replace("!important", string.Empty).Replace("! important", string.Empty).Trim();
		if (color.Length == 0)
			return Color.Empty;
        Match match = _regColor.Match(color);
        if (match.Success)
        {
            return Color.FromArgb(int.Parse(match.Groups[1].Value), int.Parse(match.Groups[2].Value), int.Parse(match.Groups[3].Value));
		}
        else if (color.StartsWith("rgb("))//background - color: rgb(89, 89, 89);
		{
			// Handles rgb text the regex rejected, such as "rgb( 89, 89, 89)"; components are
			// parsed as doubles and truncated, and fewer than three give Color.Empty.
			int endIndex = color.LastIndexOf(')');
			string str = FilterEmpties2(color.Substring(4, endIndex - 4)).Trim();
			string[] ss = str.Trim().Split(',');
			if (ss.Length < 3)
				return Color.Empty;
			int r = (int)EnumStringConverter.ToDouble(ss[0].Trim());
			int g = (int)EnumStringConverter.ToDouble(ss[1].Trim());
			int b = (int)EnumStringConverter.ToDouble(ss[2].Trim());

			return Color.FromArgb(r, g, b);
		}
		else if (color.StartsWith("rgba("))//background - color: rgba(0, 0, 0, 0.85);
		{
			// Alpha comes from the fourth component when it is numeric, or from the last one when
			// there are more than four, otherwise 1. It is clamped to 0..1 and stored in rgba[3]
			// scaled by 10000.
			int endIndex = color.LastIndexOf(')');
			string[] str =FilterEmpties2(color.Substring(5, endIndex - 5).Trim()).Trim().Split(',');
			if (str.Length < 3)
				return Color.Empty;
			// A scratch array is allocated when the caller passed none, so the channel writes
			// below need no null checks; its contents are then discarded.
			if(rgba == null) rgba = new int[4];
			double ap = 1;
			if (str.Length == 4)
			{
				string strap = str[3].Trim();
                if(DoubleFormatter.IsNumeric(strap))
                    ap = EnumStringConverter.ToDouble(strap);
			}
			else if (str.Length > 4)
				ap = ap = EnumStringConverter.ToDouble(str[str.Length -1].Trim());
			ap = (ap > 1) ? 1 : ap;
			ap = (ap < 0) ? 0 : ap;
			rgba[3] = (int)(ap * 10000);
			int r = 0;
			// A percentage is taken of defColor's channel, so "50%" with defColor.R of 200 gives
			// 100.
			if (str[0].EndsWith("%"))
			{
				r = (int)(EnumStringConverter.ToDouble(str[0].Substring(0, str[0].Length - 1)) * 0.01 * defColor.R);
			}
			else
			{
				r = EnumStringConverter.ToInt32(str[0].Trim());

			}
			// rgba keeps the unblended channel; the returned color mixes it with defColor by
			// alpha. For "rgba(0, 0, 0, 0.85)" on White, r = 0.85*0 + 255*0.15 = 38.25, truncated
			// to 38.
			rgba[0] = r;
			r = (int)(ap * r + defColor.R * ( 1- ap));
			if ( r > 255)
				r = 255;

			int g = 0;
			if (str[1].EndsWith("%"))
			{
				g = (int)(EnumStringConverter.ToDouble(str[1].Substring(0, str[1].Length - 1)) * 0.01 * defColor.G);
			}
			else
			{
				g = EnumStringConverter.ToInt32(str[1].Trim());
			}
			rgba[1] = g;
			g = (int)(ap * g + defColor.G * ( 1- ap));
			if ( g > 255)
				g = 255;

			int b = 0;
			if (str[2].EndsWith("%"))
			{
				b = (int)(EnumStringConverter.ToDouble(str[2].Substring(0, str[2].Length - 1)) * 0.01 * defColor.B);
			}
			else
			{
				b = EnumStringConverter.ToInt32(str[2].Trim());
			}
			rgba[2] = b;
			b = (int)(ap * b + defColor.B * (1 - ap));
			if (b > 255)
				b = 255;
			
			return Color.FromArgb(r, g, b);
		}
		else
		{
			// Named-color branch: a leading '#' is removed and the rest is looked up with
			// Color.FromName.
			if (color[0] == '#')
				color = color.Substring(1);
			
			string lowerC = color.ToLower();
			if (lowerC.EndsWith("alpha"))
				color = lowerC.Substring(0, lowerC.Length -4) + "White";
			else if (lowerC.Equals("undefined"))
				return Color.Empty;

			Color c = Color.FromName(color);
			// Names that resolve to an ARGB value of 0, as unknown names do, are returned as
			// Color.Empty.
			if (c.ToArgb() == 0)
				c = Color.Empty;
			return c;
		}
	}

    /// <summary>
    /// Parse npaces and others with a assign length and remove useless characters at both the left and right.
    /// </summary>
    /// <param name="strIn"></param>
    /// <returns></returns>
    private static string FilterEmpties2(string strIn)
	{

		string strRet = strIn;
		
        int i;
        char ch;
		char[] data = strRet.ToCharArray();


		// When the text does not start with a numeric character, it is rebuilt from its numeric
		// characters only, keeping commas once a numeric character has been seen, so " 89, 89, 89"
		// becomes "89,89,89". Otherwise it is cut at the first ')'.
		if (!DoubleFormatter.IsNumericChar(data[0]))
		{
            StringBuilder str = new StringBuilder();
            int len = data.Length;
            bool flag = false;
            for (i = 0; i < len; i++)
			{
                ch = data[i];
				if (DoubleFormatter.IsNumericChar(ch))
				{
					str.Append(ch);
                    flag = true;
				}
                else if (ch == ',' & flag)
                {
                    str.Append(ch);
                }
			}
            strRet = str.ToString();
		}
		else
		{
			int endIndex = strRet.IndexOf(')');
			if (endIndex > 0)
			{
				strRet = strRet.Substring(0, endIndex);
			}
		}

		return strRet;
	}

	public static BackgroundType ParseBackgroundType(string pattern)
	{
		// Matching is exact and case-sensitive; null and unlisted names give None, while "none"
		// maps to Solid.
		if (pattern != null)
		{
			switch (pattern)
			{
				case "75gray": return BackgroundType.Gray75;
				case "50gray": return BackgroundType.Gray50;
				case "25gray": return BackgroundType.Gray25;
				case "horz-stripe": return BackgroundType.HorizontalStripe;
				case "vert-stripe": return BackgroundType.VerticalStripe;
				case "damagedness": return BackgroundType.DiagonalStripe;
				case "diag-crosshatch": return BackgroundType.ThickDiagonalCrosshatch;
				case "thin-horz-stripe": return BackgroundType.ThinHorizontalStripe;
				case "thin-vert-stripe": return BackgroundType.ThinVerticalStripe;
				case "thin-diag-stripe": return BackgroundType.ThinDiagonalStripe;
				case "thin-damagedness": return BackgroundType.ThinDiagonalCrosshatch;
				case "thin-horz-cross": return BackgroundType.ThinHorizontalCrosshatch;
				case "none": return BackgroundType.Solid;
				case "12gray": return BackgroundType.Gray12;
				case "6gray": return BackgroundType.Gray6;
				case "reverse-diag-stripe": return BackgroundType.ReverseDiagonalStripe;
				case "diag-cross": return BackgroundType.DiagonalCrosshatch;
				case "thin-reverse-diag-stripe": return BackgroundType.ThinReverseDiagonalStripe;
			}
		}
		return BackgroundType.None;
	}

    public static void ApplyNumberFormat(Style style, string dataFormat)
    {
         string lstr;
         int blen;
         lstr = dataFormat;
        blen = dataFormat.Length;
        // Matching quotes around a value longer than two characters are removed, so "'dd/mm/yyyy'"
        // is looked up as dd/mm/yyyy and sets 14.
        if (blen > 2 && (dataFormat[0]== '"' && dataFormat[blen - 1] == '"'
            || dataFormat[0]=='\'' && dataFormat[blen - 1] == '\''))
        {
            lstr = dataFormat.Substring(1,blen -2);

        }
        // The switch compares against lowercase text, so every case label is written in lowercase.
        string fmt = lstr.ToLower();
        switch (fmt)
        {
            case "dd/mm/yyyy": style.Number = (short)14; break;
            case "dd-mmm-yyyy*": style.Number = (short)20; break;
            case "dd/mmm/yyyy hh:mm*": style.Number = (short)11; break;
            case "yyyy/mm/dd": style.Number = (short)15; break;
            case "hh:mm:ss am/pm": style.Number = (short)18; break;
            case "dd-mmm-yy": style.Number = (short)31; break;
            case "hh:mm:ss am/pm*": style.Number = (short)19; break;
            case "h:mm:ss": style.Number = (short)10; break;
            case "mm/dd": style.Number = (short)2; break;
            case "hh:mm:ss": style.Number = (short)43; break;
            case "yyyy-mm-dd*": style.Number = (short)22; break;
			default:
            {
                // Any format containing "[$$-" sets number 4 without reaching the custom path.
                if (fmt.IndexOf("[$$-") != -1)
                {
                    style.Number = 4;
                    break;
                }
                // The custom path decodes escapes in lstr, which keeps its original case rather
                // than the lowercased key.
                string tempS = ParseString(lstr);
                // Decoded formats of 255 characters or more are ignored, leaving style.Number as
                // it was.
                if ("[$$-1009]" != tempS && tempS.Length <255)
                {
                    style.SetCustomValue(tempS);
                }

                break;
            }                   
        }
    }
}
