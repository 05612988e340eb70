/*
 * Font description loaded from one of two binary layouts, a 16-bit one through BinaryShapeReader
 * and a 32-bit one with a leading length through BinaryStreamReader2, and turned into a
 * TextMeasurer through FontCatalog. Both readers discard the same fields, map the face name
 * through SymbolConverter and then run NormalizeFaceName, which may shrink the height. Style is
 * derived on first use from weight and the italic, underline and strikeout flags.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class FontRecord : IIndexedValue
{
	private int length;
	private int height;
	private int pointSizeTenths;
	private int weight;
	private FontStyle style;
	private bool italic;
	private bool underline;
	private bool strikeout;
	private int charset;
	private string faceName;
	internal FontRecord()
	{
			height = 0;
			pointSizeTenths = 0;
			weight = 0;
			style = FontStyle.Regular;
			italic = false;
			underline = false;
			strikeout = false;
			faceName = StringTable.GetString2(-231425166);
	}
	internal void ReadFromBinary(BinaryShapeReader reader)
	{
			height = reader.ReadInt16();
			// Fields that are read and discarded keep the reader positioned on the layout.
			reader.ReadInt16();
			pointSizeTenths = reader.ReadInt16();
			reader.ReadInt16();
			weight = reader.ReadInt16();
			italic = reader.ReadBoolean();
			underline = reader.ReadBoolean();
			strikeout = reader.ReadBoolean();
			charset = (int)reader.ReadByte();
			reader.ReadByte();
			reader.ReadByte();
			reader.ReadByte();
			reader.ReadByte();
			// The face name is decoded with GetEncoding(), which depends on the charset read
			// above, so that read must come first.
			faceName = SymbolConverter.MapAlias(reader.ReadString(32, GetEncoding()));
			NormalizeFaceName();
	}
	internal void ReadFromStream(BinaryStreamReader2 reader)
	{
			length = reader.ReadInt32();
			height = reader.ReadInt32();
			reader.ReadInt32();
			pointSizeTenths = reader.ReadInt32();
			reader.ReadInt32();
			weight = reader.ReadInt32();
			italic = reader.ReadBoolean();
			underline = reader.ReadBoolean();
			strikeout = reader.ReadBoolean();
			charset = (int)reader.ReadByte();
			reader.ReadByte();
			reader.ReadByte();
			reader.ReadByte();
			reader.ReadByte();
			// This layout reads the face name as a Unicode string, so the charset is not used to
			// decode it.
			faceName = SymbolConverter.MapAlias(reader.ReadUnicodeString(32));
			NormalizeFaceName();
	}
	internal TextMeasurer CreateFont()
	{
		return FontCatalog.GetInstance().MeasureFont(faceName, GetSize(), GetStyle(), StringTable.GetString2(-231425166), null);
	}
	private FontStyle GetStyle()
	{
			// A computed style is cached in the field and returned on later calls; when no flag
			// applies it stays Regular (0) and is worked out again on each call.
			if (style != 0)
			{
				return style;
			}

			// Weight 700 or more counts as bold, e.g. 400 with italic gives Italic and 700 with
			// italic gives Bold | Italic.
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
	private float GetSize()
	{
			if (height != 0)
			{
					// The sign of height is dropped, e.g. -16 gives 16; a height of 0 falls back
					// to 12.
					return Math.Abs(height);
			}
			return 12F;
	}

	RecordKind3 IIndexedValue.GetKind()
	{
			return RecordKind3.Font;
	}

	[SpecialName]
	public int Length()
	{
			return length;
	}

	[SpecialName]
	public void SetLength(int value)
	{
			length = value;
	}

	internal Encoding GetEncoding()
	{
			int codePage = EncodingDetector.GetCodePage(GetCharset(), 1252);
			return Encoding.GetEncoding(codePage);
	}

	internal float GetPointSize()
	{
			// Divides the stored value by 10, e.g. 105 gives 10.5.
			return (float)pointSizeTenths / 10F;
	}

	internal string GetFaceName()
	{
			return faceName;
	}

	internal void SetFaceName(string value)
	{
			faceName = value;
	}
	internal int GetCharset()
	{
			return charset;
	}

	private void NormalizeFaceName()
	{
		// A face name starting with the marker string loses its first character and its height is
		// scaled by 0.8 and rounded, e.g. 20 becomes 16 and -15 becomes -12.
		if (faceName.StartsWith(StringTable.GetString2(-231350591)))
		{
				height = (int)Math.Round((double)height * 0.8);
				faceName = faceName.Substring(1, faceName.Length - 1);
		}
	}
}
