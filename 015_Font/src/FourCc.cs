/*
 * Holds the four-character SFNT table tags and converts between a tag string and its 32-bit
 * number, with the first character in the highest byte. FourCcToUInt32 packs the four ASCII bytes,
 * and UInt32ToFourCc reverses it by shifting and masking each byte. The KnownTags array gathers
 * all 47 tag fields so IsKnownTag can check a string against them.
 */
using System;
using System.Text;

/// Contains SFNT tags for TTF and OTF
internal sealed class FourCc
{
	public static readonly string KnownTag01 = "acnt";

	public static readonly string KnownTag02 = "ankr";

	public static readonly string KnownTag03 = "avar";

	public static readonly string KnownTag04 = "bdat";

	public static readonly string KnownTag05 = "bhed";

	public static readonly string KnownTag06 = "bloc";

	public static readonly string KnownTag07 = "bsln";

	/// <summary>
	/// Tags such as "CFF " and "cvt " keep their trailing space because every tag must be exactly
	/// four characters; without it FourCcToUInt32 would throw.
	/// </summary>
	public static readonly string KnownTag08 = "CFF ";

	public static readonly string KnownTag09 = "cmap";

	public static readonly string KnownTag10 = "cvar";

	public static readonly string KnownTag11 = "cvt ";

	public static readonly string KnownTag12 = "EBDT";

	public static readonly string KnownTag13 = "EBLC";

	public static readonly string KnownTag14 = "EBSC";

	public static readonly string KnownTag15 = "feat";

	public static readonly string KnownTag16 = "fmtx";

	public static readonly string KnownTag17 = "fond";

	public static readonly string KnownTag18 = "fpgm";

	public static readonly string KnownTag19 = "fvar";

	public static readonly string KnownTag20 = "gasp";

	public static readonly string KnownTag21 = "gcid";

	public static readonly string KnownTag22 = "gdir";

	public static readonly string KnownTag23 = "gfid";

	public static readonly string KnownTag24 = "glyf";

	public static readonly string KnownTag25 = "GPOS";

	public static readonly string KnownTag26 = "GSUB";

	public static readonly string KnownTag27 = "gvar";

	public static readonly string KnownTag28 = "hdmx";

	public static readonly string KnownTag29 = "head";

	public static readonly string KnownTag30 = "hhea";

	public static readonly string KnownTag31 = "hmtx";

	public static readonly string KnownTag32 = "just";

	public static readonly string KnownTag33 = "kern";

	public static readonly string KnownTag34 = "kerx";

	public static readonly string KnownTag35 = "lcar";

	public static readonly string KnownTag36 = "loca";

	public static readonly string KnownTag37 = "LTSH";

	public static readonly string KnownTag38 = "ltag";

	public static readonly string KnownTag39 = "maxp";

	public static readonly string KnownTag40 = "meta";

	public static readonly string KnownTag41 = "mort";

	public static readonly string KnownTag42 = "morx";

	public static readonly string KnownTag43 = "name";

	public static readonly string KnownTag44 = "opbd";

	public static readonly string KnownTag45 = "OS/2";

	public static readonly string KnownTag46 = "PCLT";

	public static readonly string KnownTag47 = "post";

	/// <summary>
	/// Static field initializers run in textual order, so the tag fields above are already set when
	/// this array reads them; declaring the array before them would fill it with nulls.
	/// </summary>
	private static readonly string[] KnownTags = new string[]
	{
		KnownTag01, KnownTag02, KnownTag03, KnownTag04, KnownTag05, KnownTag06, KnownTag07, KnownTag08, KnownTag09, KnownTag10,
		KnownTag11, KnownTag12, KnownTag13, KnownTag14, KnownTag15, KnownTag16, KnownTag17, KnownTag18, KnownTag19, KnownTag20,
		KnownTag21, KnownTag22, KnownTag23, KnownTag24, KnownTag25, KnownTag26, KnownTag27, KnownTag28, KnownTag29, KnownTag30,
		KnownTag31, KnownTag32, KnownTag33, KnownTag34, KnownTag35, KnownTag36, KnownTag37, KnownTag38, KnownTag39, KnownTag40,
		KnownTag41, KnownTag42, KnownTag43, KnownTag44, KnownTag45, KnownTag46, KnownTag47
	};

	/// Converts the given tag to its numeric representation.
	/// <param name="tag">The tag.</param>
	/// <returns>Numeric representation.</returns>
	public static uint FourCcToUInt32(string tag)
	{
		// Length counts UTF-16 characters, so a three- or five-character tag throws
		// ArgumentException before any encoding happens.
		if (tag.Length != 4)
		{
			throw new ArgumentException("Bad number of chars in a tag.", "tag");
		}
		// ASCII encoding gives one byte per character, so the array always has four entries after
		// the length check.
		byte[] bytes = Encoding.ASCII.GetBytes(tag);
		// For "head" the bytes 0x68, 0x65, 0x61, 0x64 pack into 0x68656164.
		uint num = (uint)((bytes[0] << 24) | (bytes[1] << 16) | (bytes[2] << 8) | bytes[3]);
		return num;
	}

	/// Converts the given numeric representation to tag string
	/// <param name="numericTag">The numeric tag.</param>
	/// <returns>Tag string.</returns>
	public static string UInt32ToFourCc(uint numericTag)
	{
		byte[] array = new byte[4];
		// Masking with 255 after each shift keeps only the one byte that was moved into the low
		// position.
		uint num = 255u;
		// For 0x68656164, shifting right by 24 leaves 0x68, which decodes to 'h'.
		array[0] = (byte)(num & (numericTag >> 24));
		array[1] = (byte)(num & (numericTag >> 16));
		array[2] = (byte)(num & (numericTag >> 8));
		array[3] = (byte)(num & numericTag);
		// ASCII decoding turns any byte above 0x7F into '?', so such numbers do not convert back
		// to the same value.
		string @string = Encoding.ASCII.GetString(array);
		IsKnownTag(@string);
		return @string;
	}

	private static bool IsKnownTag(string tag)
	{
		bool flag = false;
		string[] array = KnownTags;
		// Uses ordinal, case-sensitive string equality, so "CMAP" does not match "cmap".
		for (int i = 0; i < array.Length; i++)
		{
			if (tag == array[i])
			{
				flag = true;
				break;
			}
		}
		if (!flag)
		{
			return false;
		}
		return true;
	}
}
