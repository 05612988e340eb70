/*
 * Reads the OS/2 metrics table of a TrueType or OpenType font field by field in the table's fixed
 * order, and maps its selection bits to a System.Drawing FontStyle. Fields up to WinDescent are
 * read directly, and the ones after it are read inside a try block.
 */
using System.Drawing;

internal sealed class Os2Table
{
	internal readonly ushort Version;

	internal readonly short AvgCharWidth;

	internal readonly ushort WeightClass;

	internal readonly ushort WidthClass;

	internal readonly ushort FsType;

	internal readonly short SubscriptXSize;

	internal readonly short SubscriptYSize;

	internal readonly short SubscriptXOffset;

	internal readonly short SubscriptYOffset;

	internal readonly short SuperscriptXSize;

	internal readonly short SuperscriptYSize;

	internal readonly short SuperscriptXOffset;

	internal readonly short SuperscriptYOffset;

	internal readonly short StrikeoutSize;

	internal readonly short StrikeoutPosition;

	internal readonly short FamilyClass;

	internal readonly byte[] Panose;

	internal readonly uint UnicodeRange1;

	internal readonly uint UnicodeRange2;

	internal readonly uint UnicodeRange3;

	internal readonly uint UnicodeRange4;

	internal readonly byte[] VendorId;

	internal readonly ushort Selection;

	internal readonly ushort FirstCharIndex;

	internal readonly ushort LastCharIndex;

	internal readonly short TypoAscender;

	internal readonly short TypoDescender;

	internal readonly short TypoLineGap;

	internal readonly ushort WinAscent;

	internal readonly ushort WinDescent;

	internal readonly uint CodePageRange1;

	internal readonly uint CodePageRange2;

	internal readonly short XHeight;

	internal readonly short CapHeight;

	internal readonly ushort DefaultChar;

	internal readonly ushort BreakChar;

	internal readonly ushort MaxContext;

	internal Os2Table(LittleEndianReader reader)
	{
		Version = reader.ReadUInt16Le();
		AvgCharWidth = reader.ReadInt16Le();
		WeightClass = reader.ReadUInt16Le();
		WidthClass = reader.ReadUInt16Le();
		FsType = reader.ReadUInt16Le();
		SubscriptXSize = reader.ReadInt16Le();
		SubscriptYSize = reader.ReadInt16Le();
		SubscriptXOffset = reader.ReadInt16Le();
		SubscriptYOffset = reader.ReadInt16Le();
		SuperscriptXSize = reader.ReadInt16Le();
		SuperscriptYSize = reader.ReadInt16Le();
		SuperscriptXOffset = reader.ReadInt16Le();
		SuperscriptYOffset = reader.ReadInt16Le();
		StrikeoutSize = reader.ReadInt16Le();
		StrikeoutPosition = reader.ReadInt16Le();
		FamilyClass = reader.ReadInt16Le();
		// Panose is a fixed 10-byte block and VendorId below is a 4-byte tag, so each read moves
		// the reader by that length.
		Panose = reader.ReadBytes(10);
		UnicodeRange1 = reader.ReadUInt32Le();
		UnicodeRange2 = reader.ReadUInt32Le();
		UnicodeRange3 = reader.ReadUInt32Le();
		UnicodeRange4 = reader.ReadUInt32Le();
		VendorId = reader.ReadBytes(4);
		Selection = reader.ReadUInt16Le();
		FirstCharIndex = reader.ReadUInt16Le();
		LastCharIndex = reader.ReadUInt16Le();
		TypoAscender = reader.ReadInt16Le();
		TypoDescender = reader.ReadInt16Le();
		TypoLineGap = reader.ReadInt16Le();
		WinAscent = reader.ReadUInt16Le();
		WinDescent = reader.ReadUInt16Le();
		// These locals start at zero, so any trailing field the table lacks stays zero.
		uint num = 0u;
		uint num2 = 0u;
		short num3 = 0;
		short num4 = 0;
		ushort num5 = 0;
		ushort num6 = 0;
		ushort num7 = 0;
		// An exception stops reading but keeps what was already read: a table that ends after the
		// two code page ranges keeps them and leaves XHeight through MaxContext at zero.
		try
		{
			num = reader.ReadUInt32Le();
			num2 = reader.ReadUInt32Le();
			num3 = reader.ReadInt16Le();
			num4 = reader.ReadInt16Le();
			num5 = reader.ReadUInt16Le();
			num6 = reader.ReadUInt16Le();
			num7 = reader.ReadUInt16Le();
		}
		catch
		{
		}
		CodePageRange1 = num;
		CodePageRange2 = num2;
		XHeight = num3;
		CapHeight = num4;
		DefaultChar = num5;
		BreakChar = num6;
		MaxContext = num7;
	}

	internal FontStyle GetFontStyle()
	{
		// Selection bit 0 maps to Italic (2), bit 1 to Underline (4), bit 4 to Strikeout (8), and
		// bit 5 below maps to Bold (1).
		int num = 0 | (((Selection & 1) != 0) ? 2 : 0) | (((Selection & 2) != 0) ? 4 : 0) | (((Selection & 0x10) != 0) ? 8 : 0);
		int num2;
		// For Selection 0x21, bits 0 and 5 are set, giving 2 | 1 = 3, Bold and Italic.
		if ((Selection & 0x20) == 0)
		{
			num2 = 0;
		}
		else
		{
			num2 = 1;
		}
		return (FontStyle)(num | num2);
	}
}
