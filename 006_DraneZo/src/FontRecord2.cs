/*
 * Holds a font description read from one of two binary layouts and turns it into a TextFont.
 * ReadFromBinary reads 16-bit fields and a 32-byte name in the charSet's encoding. ReadFromLegacy
 * first reads a page number, then 32-bit fields and a 32-character Unicode name. Both normalize
 * the name and then apply ApplyFacePrefix. CreateFont derives the size and style from the stored
 * fields.
 */
using System;
using System.Drawing;
using System.Text;

internal sealed class FontRecord2 : IPageIndex
{
	/// <summary>
	/// Filled by ReadFromLegacy or SetPageNumber; ReadFromBinary leaves it unchanged.
	/// </summary>
	private int pageNumber;

	[System.Runtime.CompilerServices.SpecialName]
	public int GetPageNumber()
	{
		return pageNumber;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetPageNumber(int value)
	{
		pageNumber = value;
	}

	/// <summary>
	/// Starts as Regular; GetFontStyle ORs flags into it and keeps the result.
	/// </summary>
	private FontStyle style;

	private int height;

	private int lineWidth;

	private int weight;

	private bool italic;

	private bool underline;

	private bool strikeout;

	private int charSet;

	private string faceName;

	internal FontRecord2()
	{
		height = 0;
		lineWidth = 0;
		weight = 0;
		style = FontStyle.Regular;
		italic = false;
		underline = false;
		strikeout = false;
		faceName = StringDecoder2.GetString(1580728229);
	}

	internal void ReadFromBinary(GeometryReader2 reader)
	{
		height = reader.ReadInt16();
		// Discarded reads skip fields so the following values line up with the layout.
		reader.ReadInt16();
		lineWidth = reader.ReadInt16();
		reader.ReadInt16();
		weight = reader.ReadInt16();
		italic = reader.ReadBoolean();
		underline = reader.ReadBoolean();
		strikeout = reader.ReadBoolean();
		charSet = reader.ReadByte();
		reader.ReadByte();
		reader.ReadByte();
		reader.ReadByte();
		reader.ReadByte();
		// GetEncoding depends on charSet, so charSet must be read before the name.
		faceName = TextNormalizer.NormalizeName(reader.ReadString(32, GetEncoding()));
		ApplyFacePrefix();
	}

	internal void ReadFromLegacy(FontBinaryReader reader)
	{
		pageNumber = reader.ReadInt32();
		height = reader.ReadInt32();
		reader.ReadInt32();
		lineWidth = reader.ReadInt32();
		reader.ReadInt32();
		weight = reader.ReadInt32();
		italic = reader.ReadBoolean();
		underline = reader.ReadBoolean();
		strikeout = reader.ReadBoolean();
		charSet = reader.ReadByte();
		reader.ReadByte();
		reader.ReadByte();
		reader.ReadByte();
		reader.ReadByte();
		faceName = TextNormalizer.NormalizeName(reader.ReadUnicodeString(32));
		ApplyFacePrefix();
	}

	internal TextFont CreateFont()
	{
		FontConfiguration configuration = FontConfiguration.GetInstance();
		string fontFamilyName = faceName;
		float fontSize = GetFontSize();
		return configuration.CreateFormat(fontFamilyName, fontSize, GetFontStyle(), StringDecoder2.GetString(1580728229));
	}

	private FontStyle GetFontStyle()
	{
		// Once style is non-Regular it is returned unchanged, so later field changes are not
		// reflected; if no flag applies, it is recomputed on each call.
		if (style != FontStyle.Regular)
		{
			return style;
		}
		// Weight 700 or more counts as bold; for example, 700 with italic gives Bold|Italic.
		if (weight >= 700)
		{
			style |= FontStyle.Bold;
		}
		if (italic)
		{
			style |= FontStyle.Italic;
		}
		if (underline)
		{
			style |= FontStyle.Underline;
		}
		if (strikeout)
		{
			style |= FontStyle.Strikeout;
		}
		return style;
	}

	private float GetFontSize()
	{
		if (height == 0)
		{
			// Zero height falls back to 12; a negative height such as -16 gives 16.
			return 12f;
		}
		return Math.Abs(height);
	}

	PageNodeKind IPageIndex.GetPageNode()
	{
		return PageNodeKind.Font;
	}

	internal Encoding GetEncoding()
	{
		// A charSet that MapOrDefault cannot map uses code page 1252.
		return Encoding.GetEncoding(EncodingDetector2.MapOrDefault(GetCharSet(), 1252));
	}

	internal float GetLineWidth()
	{
		// Stored in tenths: 15 gives 1.5.
		return (float)lineWidth / 10f;
	}

	internal string GetFaceName()
	{
		return faceName;
	}

	internal void SetFaceName(string value)
	{
		faceName = value;
	}

	internal int GetCharSet()
	{
		return charSet;
	}

	private void ApplyFacePrefix()
	{
		if (faceName.StartsWith(StringDecoder2.GetString(1580708018)))
		{
			// A name with the marker prefix has its height scaled by 0.8 and rounded (20 gives
			// 16), and its first character is removed.
			height = (int)Math.Round(height * 0.8);
			faceName = faceName.Substring(1, faceName.Length - 1);
		}
	}
}
