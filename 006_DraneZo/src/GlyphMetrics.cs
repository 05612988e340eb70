/*
 * Gives font metrics, widths and kerning for one named font at an integer size by scaling the text
 * provider's values by size over 1000. GetFont builds the drawing font once, on first call, and
 * caches it: a font file from the index is tried first, then font configuration. Character widths
 * pass through MapGlyph and HasGlyph, with size-based fallbacks for Unicode space characters.
 * Style resolution and glyph substitution are passed on to the provider when it implements those
 * interfaces.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

internal sealed class GlyphMetrics : IStyleResolver, IGlyphSource2
{
	private TextFont font;

	private char missingChar;

	private readonly string name;

	private readonly SymbolInfo fontSpec;

	private readonly int size;

	private readonly int baseline;

	private readonly ITextProvider textProvider;

	public static int ExtraBoldWeight = 800;

	public static int BoldWeight = 700;

	public static int NormalWeight = 400;

	public static int ThinWeight = 200;

	public static string DefaultFontName = StringDecoder2.GetString(1580671978);

	public static string ItalicFaceName = StringDecoder2.GetString(1580697696);

	public static string ObliqueFaceName = StringDecoder2.GetString(1580669411);

	public static string FallbackFontName = StringDecoder2.GetString(1579544671);

	public static int NoFontStyle = 0;

	public static int DefaultCharset = 131;

	public static int DefaultQuality = 97;

	public static SymbolInfo DefaultFont = new SymbolInfo(StringDecoder2.GetString(1580680687), DefaultFontName, NormalWeight, DefaultQuality, NoFontStyle);

	public GlyphMetrics(string name, SymbolInfo fontSpec, ITextProvider textProvider, int size, int baseline)
	{
		this.name = name;
		this.fontSpec = fontSpec;
		this.textProvider = textProvider;
		this.size = size;
		this.baseline = baseline;
	}

	internal TextFont GetFont()
	{
		// Style flags follow System.Drawing.FontStyle, where bit 1 is Bold and bit 2 is Italic.
		byte b = 0;
		if (font == null)
		{
			SymbolInfo val = GetFontSpec();
			string value = val.Alias();
			int value2 = val.Start();
			if (value == StringDecoder2.GetString(1580697696) || value == StringDecoder2.GetString(1580669411))
			{
				b |= 2;
			}
			// Any weight of 600 or more counts as bold; 700 and 800 do, 400 does not.
			if (value2 >= 600)
			{
				int num = (b | 1);
				b = (byte)num;
			}
			string text = GetMetrics().GetFamilyName();
			ItemSettings val2 = HashedFileIndex.GetInstance().FindEntryData(text, value, value2);
			// The size is stored in thousandths, so a size of 12000 gives an em size of 12.
			float emSize = GetSize() / 1000f;
			FontStyle fontStyle = (FontStyle)b;
			if (val2 != null)
			{
				font = new TextFont(emSize, fontStyle, val2);
			}
			else
			{
				// When the index has no file, some family names are swapped for others before font
				// configuration creates the font.
				if (text == StringDecoder2.GetString(1580228842) || text == StringDecoder2.GetString(1580665148))
				{
					text = StringDecoder2.GetString(1580463081);
				}
				else if (text == StringDecoder2.GetString(1580228825) || text == StringDecoder2.GetString(1580665244))
				{
					text = StringDecoder2.GetString(1580498014);
				}
				font = FontConfiguration.GetInstance().CreateFormat(text, emSize, fontStyle, TextNormalizer.NormalizeName(text));
			}
		}
		return font;
	}

	public ITextProvider GetMetrics()
	{
		return textProvider;
	}

	public int GetAscent()
	{
		// Provider values are scaled by the size and then divided by 1000 with integer division,
		// so fractions are dropped.
		return textProvider.GetIndex(size) / 1000;
	}

	public int GetDescent()
	{
		return textProvider.GetCount(size) / 1000;
	}

	public int GetLeading()
	{
		return textProvider.GetRank(size) / 1000;
	}

	public int GetMaxWidth()
	{
		return textProvider.GetDepth(size) / 1000;
	}

	public int GetLineHeight()
	{
		return textProvider.GetLevel(size) / 1000;
	}

	public string GetFontName()
	{
		return name;
	}

	public SymbolInfo GetFontSpec()
	{
		return fontSpec;
	}

	public int GetSize()
	{
		return size;
	}

	public int GetBaseline()
	{
		return baseline;
	}

	public int GetCapHeight()
	{
		return textProvider.GetCode(size) / 1000;
	}

	public bool HasKerningTable()
	{
		return textProvider.IsReady();
	}

	public Dictionary<int, Dictionary<int, int>> GetKerningTable()
	{
		if (!textProvider.IsReady())
		{
			// Returns an empty table when the provider is not ready, so lookups find nothing
			// rather than failing.
			return new Dictionary<int, Dictionary<int, int>>();
		}
		return textProvider.GetTable();
	}

	public int GetKerning(char first, char second)
	{
		Dictionary<int, int> val;
		if (GetKerningTable().TryGetValue((int)first, out val) && val != null && val.ContainsKey((int)second))
		{
			// Kerning is in thousandths of the em; a value of -50 at size 12000 gives -50 * 12000
			// / 1000 = -600.
			return val[(int)second] * GetSize() / 1000;
		}
		return 0;
	}

	/// <summary>
	/// Values of 65536 or more, or in the surrogate range 55296 to 57343, give 0 before the narrowing
	/// cast to char.
	/// </summary>
	public int GetKerning(int first, int second)
	{
		if (first >= 65536)
		{
			return 0;
		}
		if (first >= 55296 && first <= 57343)
		{
			return 0;
		}
		if (second >= 65536)
		{
			return 0;
		}
		if (second >= 55296 && second <= 57343)
		{
			return 0;
		}
		return GetKerning((char)first, (char)second);
	}

	public int ToWidth(int code)
	{
		// Float division followed by a cast truncates toward zero.
		return (int)(textProvider.GetWidth(code, size) / 1000f);
	}

	public char MapGlyph(char c)
	{
		if (textProvider is GuessGame)
		{
			return ((GuessGame)textProvider).NormalizeChar(c);
		}
		// Without a GuessGame provider the character goes through a fixed named encoding, and a
		// result equal to missingChar becomes GuessGame.Separator.
		char b = EncodingEntry.FromName(StringDecoder2.GetString(1580230329)).NormalizeChar(c);
		c = ((b == missingChar) ? GuessGame.Separator : b);
		return c;
	}

	public bool HasGlyph(char c)
	{
		if (textProvider is GuessGame)
		{
			return ((GuessGame)textProvider).IsAllowed(c);
		}
		return EncodingEntry.FromName(StringDecoder2.GetString(1580230329)).NormalizeChar(c) > '\0';
	}

	public override string ToString()
	{
		// 123 is the character '{', so the result looks like {name,size}.
		int value = 123;
		checked
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append((char)value).Append(name).Append(',')
				.Append(size)
				.Append('}');
			return stringBuilder.ToString();
		}
	}

	public int MeasureChar(char c)
	{
		// Line breaks, tabs and no-break space are measured as a normal space.
		if (c == '\n' || c == '\r' || c == '\t' || c == '\u00a0')
		{
			return MeasureChar(' ');
		}
		// The directional formatting characters U+202A to U+202E have no width.
		if (c >= '\u202a' && c <= '\u202e')
		{
			return 0;
		}
		// A width of zero or less, or a missing glyph, falls through to the fixed widths for space
		// characters below.
		int result = HasGlyph(c) ? ToWidth(MapGlyph(c)) : (-1);
		if (result > 0)
		{
			return result;
		}
		// The fallbacks are fractions of the em size; at size 12000, U+2004 gives 4000 and U+2009
		// gives 2400.
		int num = GetSize();
		switch (c)
		{
			case ' ':
				return num;
			case '\u2000':
				return num / 2;
			case '\u2001':
				return num;
			case '\u2002':
				return num / 2;
			case '\u2003':
				return GetSize();
			case '\u2004':
				return num / 3;
			case '\u2005':
				return num / 4;
			case '\u2006':
				return num / 6;
			case '\u2007':
				return MeasureChar('0');
			case '\u2008':
				return MeasureChar('.');
			case '\u2009':
				return num / 5;
			case '\u200a':
				return num / 10;
			case '\u200b':
				return 0;
			case '\u202f':
				return MeasureChar(' ') / 2;
			case '\u2060':
				return 0;
			case '\u3000':
				return MeasureChar(' ') * 2;
			case '\ufeff':
				return 0;
			default:
				// Other characters still return their mapped width, even when it is zero or less.
				return ToWidth(MapGlyph(c));
		}
	}

	public int MeasureCodePoint(int code)
	{
		// Code points above the Basic Multilingual Plane are not measured and give -1.
		return (code < 65536) ? MeasureChar((char)code) : (-1);
	}

	public int MeasureText(string text)
	{
		if (text == null)
		{
			return 0;
		}
		int length = text.Length;
		int num = 0;
		// Each UTF-16 unit is measured on its own, so a surrogate pair is measured as two separate
		// characters.
		char[] array = text.ToCharArray(0, length);
		for (int i = 0; i < length; i++)
		{
			num += MeasureChar(array[i]);
		}
		return num;
	}

	public bool IsResolved()
	{
		// When the provider cannot resolve styles, this reports false instead of throwing; the
		// ResolveStyle overloads throw.
		if (!(textProvider is IStyleResolver))
		{
			return false;
		}
		return ((IStyleResolver)textProvider).IsResolved();
	}

	public ICharSource ResolveStyle(ICharSource source, string style, string variant)
	{
		if (!(textProvider is IStyleResolver))
		{
			throw new NotSupportedException();
		}
		return ((IStyleResolver)textProvider).ResolveStyle(source, style, variant);
	}

	public ICharSource ResolveStyle(ICharSource source, int[][] substitutions, string style, string variant)
	{
		if (!(textProvider is IStyleResolver))
		{
			throw new NotSupportedException();
		}
		return ((IStyleResolver)textProvider).ResolveStyle(source, substitutions, style, variant);
	}

	public bool IsEnabled()
	{
		if (!(textProvider is IGlyphSource2))
		{
			return false;
		}
		return ((IGlyphSource2)textProvider).IsEnabled();
	}

	public int[][] GetSubstitutions(ICharSource source, string style, string variant, int fontSize)
	{
		if (!(textProvider is IGlyphSource2))
		{
			throw new NotSupportedException();
		}
		return ((IGlyphSource2)textProvider).GetSubstitutions(source, style, variant, fontSize);
	}

	public int[][] GetSubstitutions(ICharSource source, string style, string variant)
	{
		// Uses this font's own size for the substitution lookup.
		return GetSubstitutions(source, style, variant, size);
	}
}
