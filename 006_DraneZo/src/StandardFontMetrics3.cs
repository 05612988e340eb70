/*
 * Provides fixed metrics for one built-in font from static data filled once by the static
 * constructor. That data covers names, ascent, descent, cap height, maximum width and a 256-entry
 * width table indexed by character code. Scaled getters multiply a stored value by size.
 * GetGlyphCode maps characters through a per-instance EncodingEntry; on a miss it records the
 * character through the base class and returns the separator. Every instance shares the same
 * static tables.
 */
using System;
using System.Collections.Generic;

internal sealed class StandardFontMetrics3 : FontMetricsBase
{
	/// <summary>
	/// Static fields are shared by all instances and set only in the static constructor.
	/// </summary>
	private static string fontName;

	private static string fullName;

	private static List<string> fontNames;

	private static string familyName;

	private static int maxWidth;

	private static int capHeight;

	private static int ascent;

	private static int descent;

	/// <summary>
	/// firstChar and lastChar bound the range that GetWidths exports: 32 to 255.
	/// </summary>
	private static int firstChar;

	private static int lastChar;

	private static int maxAscent;

	private static int absDescent;

	private static int[] widths;

	static StandardFontMetrics3()
	{
		fontName = StringDecoder2.GetString(1580719029);
		fullName = StringDecoder2.GetString(1580719029);
		familyName = StringDecoder2.GetString(1580718664);
		maxWidth = 1010;
		capHeight = 520;
		ascent = 1010;
		// Descent is stored as a negative value and absDescent holds its magnitude: at size 10
		// they scale to -2930 and 2930.
		descent = -293;
		firstChar = 32;
		lastChar = 255;
		maxAscent = 928;
		absDescent = 293;
		// Codes with no assignment (0–31, 127–159, 240 and 255) keep width 0.
		int[] array = (widths = new int[256]);
		array[32] = 250;
		array[33] = 333;
		array[34] = 713;
		array[35] = 500;
		array[36] = 549;
		array[37] = 833;
		array[38] = 778;
		array[39] = 439;
		array[40] = 333;
		array[41] = 333;
		array[42] = 500;
		array[43] = 549;
		array[44] = 250;
		array[45] = 549;
		array[46] = 250;
		array[47] = 278;
		array[48] = 500;
		array[49] = 500;
		array[50] = 500;
		array[51] = 500;
		array[52] = 500;
		array[53] = 500;
		array[54] = 500;
		array[55] = 500;
		array[56] = 500;
		array[57] = 500;
		array[58] = 278;
		array[59] = 278;
		array[60] = 549;
		array[61] = 549;
		array[62] = 549;
		array[63] = 444;
		array[64] = 549;
		array[65] = 722;
		array[66] = 667;
		array[67] = 722;
		array[68] = 612;
		array[69] = 611;
		array[70] = 763;
		array[71] = 603;
		array[72] = 722;
		array[73] = 333;
		array[74] = 631;
		array[75] = 722;
		array[76] = 686;
		array[77] = 889;
		array[78] = 722;
		array[79] = 722;
		array[80] = 768;
		array[81] = 741;
		array[82] = 556;
		array[83] = 592;
		array[84] = 611;
		array[85] = 690;
		array[86] = 439;
		array[87] = 768;
		array[88] = 645;
		array[89] = 795;
		array[90] = 611;
		array[91] = 333;
		array[92] = 863;
		array[93] = 333;
		array[94] = 658;
		array[95] = 500;
		array[96] = 500;
		array[97] = 631;
		array[98] = 549;
		array[99] = 549;
		array[100] = 494;
		array[101] = 439;
		array[102] = 521;
		array[103] = 411;
		array[104] = 603;
		array[105] = 329;
		array[106] = 603;
		array[107] = 549;
		array[108] = 549;
		array[109] = 576;
		array[110] = 521;
		array[111] = 549;
		array[112] = 549;
		array[113] = 521;
		array[114] = 549;
		array[115] = 603;
		array[116] = 439;
		array[117] = 576;
		array[118] = 713;
		array[119] = 686;
		array[120] = 493;
		array[121] = 686;
		array[122] = 494;
		array[123] = 480;
		array[124] = 200;
		array[125] = 480;
		array[126] = 549;
		array[160] = 750;
		array[161] = 620;
		array[162] = 247;
		array[163] = 549;
		array[164] = 167;
		array[165] = 713;
		array[166] = 500;
		array[167] = 753;
		array[168] = 753;
		array[169] = 753;
		array[170] = 753;
		array[171] = 1042;
		array[172] = 987;
		array[173] = 603;
		array[174] = 987;
		array[175] = 603;
		array[176] = 400;
		array[177] = 549;
		array[178] = 411;
		array[179] = 549;
		array[180] = 549;
		array[181] = 713;
		array[182] = 494;
		array[183] = 460;
		array[184] = 549;
		array[185] = 549;
		array[186] = 549;
		array[187] = 549;
		array[188] = 1000;
		array[189] = 603;
		array[190] = 1000;
		array[191] = 658;
		array[192] = 823;
		array[193] = 686;
		array[194] = 795;
		array[195] = 987;
		array[196] = 768;
		array[197] = 768;
		array[198] = 823;
		array[199] = 768;
		array[200] = 768;
		array[201] = 713;
		array[202] = 713;
		array[203] = 713;
		array[204] = 713;
		array[205] = 713;
		array[206] = 713;
		array[207] = 713;
		array[208] = 768;
		array[209] = 713;
		array[210] = 790;
		array[211] = 790;
		array[212] = 890;
		array[213] = 823;
		array[214] = 549;
		array[215] = 250;
		array[216] = 713;
		array[217] = 603;
		array[218] = 603;
		array[219] = 1042;
		array[220] = 987;
		array[221] = 603;
		array[222] = 987;
		array[223] = 603;
		array[224] = 494;
		array[225] = 329;
		array[226] = 790;
		array[227] = 790;
		array[228] = 786;
		array[229] = 713;
		array[230] = 384;
		array[231] = 384;
		array[232] = 384;
		array[233] = 384;
		array[234] = 384;
		array[235] = 384;
		array[236] = 494;
		array[237] = 494;
		array[238] = 494;
		array[239] = 494;
		array[241] = 329;
		array[242] = 274;
		array[243] = 686;
		array[244] = 686;
		array[245] = 686;
		array[246] = 384;
		array[247] = 384;
		array[248] = 384;
		array[249] = 384;
		array[250] = 384;
		array[251] = 384;
		array[252] = 494;
		array[253] = 494;
		array[254] = 494;
		// The list holds a single name.
		fontNames = new List<string>();
		fontNames.Add(StringDecoder2.GetString(1580719029));
	}

	/// <summary>
	/// Each instance creates its own EncodingEntry, which is used for glyph lookup.
	/// </summary>
	private EncodingEntry encoding = EncodingEntry.FromName(StringDecoder2.GetString(1580718664));

	public StandardFontMetrics3(bool flag)
	{
	}

	public override string GetFamilyName()
	{
		return familyName;
	}

	public override string GetFontName()
	{
		return fontName;
	}

	public override string GetFontNameCopy()
	{
		return GetFontName();
	}

	public override string GetFullName()
	{
		return fullName;
	}

	public override List<string> GetFontNames()
	{
		// Returns the shared static list itself, not a copy.
		return fontNames;
	}

	public override TypeKind GetFontType()
	{
		return TypeKind.Horizontal;
	}

	public override int GetAscentScaled(int size)
	{
		// Each scaled getter multiplies by size; for example, size 12 gives 12 × 1010 = 12120.
		return size * ascent;
	}

	public override int GetMaxWidthScaled(int size)
	{
		return size * maxWidth;
	}

	public override int GetDescentScaled(int size)
	{
		return size * descent;
	}

	public override int GetCapHeightScaled(int size)
	{
		return size * capHeight;
	}

	public int GetFirstChar()
	{
		return firstChar;
	}

	public int GetLastChar()
	{
		return lastChar;
	}

	public override int GetAbsDescentScaled(int size)
	{
		return size * absDescent;
	}

	public override int GetMaxAscentScaled(int size)
	{
		return size * maxAscent;
	}

	public override int GetCharWidthScaled(int code, int size)
	{
		// Code 32 at size 10 gives 2500; codes outside 0–255 throw IndexOutOfRangeException; unset
		// codes give 0.
		return size * widths[code];
	}

	public override int[] GetWidths()
	{
		// Length is 255 - 32 + 1 = 224, copied from widths[32], so result[0] is code 32 and
		// result[223] is code 255.
		int[] array = new int[GetLastChar() - GetFirstChar() + 1];
		Array.Copy(widths, GetFirstChar(), array, 0, GetLastChar() - GetFirstChar() + 1);
		return array;
	}

	public override bool IsFixedPitch()
	{
		return false;
	}

	public override Dictionary<int, Dictionary<int, int>> GetKerningPairs()
	{
		// A new empty dictionary on each call: this font has no kerning pairs.
		return new Dictionary<int, Dictionary<int, int>>();
	}

	public override char GetGlyphCode(char charValue)
	{
		// The counter is incremented on every lookup, whether or not it hits.
		Increment();
		char c = encoding.GetGlyphCode(charValue);
		// A zero code from the encoding means the character is unmapped.
		if (c != 0)
		{
			return c;
		}
		AddGuess(charValue);
		return GuessGame.Separator;
	}

	public override bool HasGlyph(char charValue)
	{
		// Any nonzero code counts as present; unlike GetGlyphCode, this method neither counts nor
		// records misses.
		return encoding.GetGlyphCode(charValue) > '\0';
	}
}
