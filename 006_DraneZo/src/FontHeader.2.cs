/*
 * Reads a font header from a big-endian reader in the fixed field order of the TrueType head
 * table. A version other than 65536, or an unexpected magic number, is rejected with
 * NotSupportedException. GetFontStyle maps the two low macStyle bits to a FontStyle3.
 */
using System;

internal sealed class FontHeader
{
	internal uint version;

	internal uint fontRevision;

	internal uint checkSumAdjustment;

	internal uint magicNumber;

	internal ushort flags;

	internal ushort unitsPerEm;

	internal short xMin;

	internal short yMin;

	internal short xMax;

	internal short yMax;

	internal ushort macStyle;

	internal ushort lowestRecPpem;

	internal short fontDirectionHint;

	internal short indexToLocFormat;

	internal short glyphDataFormat;

	internal FontHeader(BigEndianReader2 reader)
	{
		version = reader.bhfc();
		// A version mismatch throws before any later field is read.
		if (version != 65536)
		{
			throw new NotSupportedException(StringTable5.Lookup(-844902614));
		}
		fontRevision = reader.bhfc();
		checkSumAdjustment = reader.bhfc();
		magicNumber = reader.bhfc();
		if (magicNumber != 1594834165u)
		{
			throw new NotSupportedException(StringTable5.Lookup(-844902443));
		}
		flags = reader.bhfe();
		unitsPerEm = reader.bhfe();
		// The results of these four reads are discarded, but the reads keep xMin and every later
		// field at its place in the sequence; dropping or reordering them shifts all following
		// values.
		reader.bhfa();
		reader.bhfa();
		reader.bhfa();
		reader.bhfa();
		xMin = reader.bhfd();
		yMin = reader.bhfd();
		xMax = reader.bhfd();
		yMax = reader.bhfd();
		macStyle = reader.bhfe();
		lowestRecPpem = reader.bhfe();
		fontDirectionHint = reader.bhfd();
		indexToLocFormat = reader.bhfd();
		glyphDataFormat = reader.bhfd();
	}

	/// <summary>
	/// Bit 0 of macStyle maps to 1 and bit 1 maps to 2; all other bits are dropped. For example,
	/// macStyle 3 gives 3 and macStyle 4 gives 0.
	/// </summary>
	internal FontStyle3 GetFontStyle()
	{
		return (FontStyle3)((((macStyle & 1u) != 0) ? 1 : 0) | (((macStyle & 2u) != 0) ? 2 : 0));
	}
}
