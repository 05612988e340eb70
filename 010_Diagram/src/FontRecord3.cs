/*
 * Holds one font description read from binary data in one of two layouts: 16-bit fields with a
 * code-page name, or 32-bit fields preceded by a mask with a UTF-16 name. The description is then
 * turned into a FontStyle, a size and a measuring font from FontCatalog. The charset read with the
 * record picks the encoding of the 16-bit name.
 */
using System;
using System.Drawing;
using System.Text;
internal sealed class FontRecord3 : IUnsignedValue
{
    private uint mask;
    private FontStyle style;
    private int height;
    private int lineSpacing;
    private int weight;
    private bool italic;
    private bool underline;
    private bool strikeout;
    private string fontName;
    private int charset;
    internal FontRecord3()
    {
        height = 0;
        lineSpacing = 0;
        weight = 0;
        style = FontStyle.Regular;
        italic = false;
        underline = false;
        strikeout = false;
        fontName = StringTable.GetString2(-231425166);
    }
    /// <summary>
    /// The field order is fixed. Charset must be read before the 32-byte name, because GetEncoding
    /// uses it to decode that name. The skipped values are discarded.
    /// </summary>
    internal void ReadFontRecord(ExtendedBinaryReader reader)
    {
        height = reader.ReadInt16();
        reader.ReadInt16();
        lineSpacing = reader.ReadInt16();
        reader.ReadInt16();
        weight = reader.ReadInt16();
        italic = reader.ReadBoolean();
        underline = reader.ReadBoolean();
        strikeout = reader.ReadBoolean();
        charset = reader.ReadByte();
        reader.ReadByte();
        reader.ReadByte();
        reader.ReadByte();
        reader.ReadByte();
        fontName = reader.ReadFixedString(32, GetEncoding()).Trim();
    }
    /// <summary>
    /// Reads the same fields as ReadFontRecord, widened to 32 bits and preceded by the mask. The
    /// name from ReadUnicodeString(32) is cut at its first NUL, so "Arial\0xyz" becomes "Arial".
    /// </summary>
    internal void ReadFontRecordAlt(ExtendedBinaryReader2 reader)
    {
        mask = reader.ReadUInt32();
        height = reader.ReadInt32();
        reader.ReadInt32();
        lineSpacing = reader.ReadInt32();
        reader.ReadInt32();
        weight = reader.ReadInt32();
        italic = reader.ReadBoolean();
        underline = reader.ReadBoolean();
        strikeout = reader.ReadBoolean();
        charset = reader.ReadByte();
        reader.ReadByte();
        reader.ReadByte();
        reader.ReadByte();
        reader.ReadByte();
        fontName = reader.ReadUnicodeString(32).Trim().TrimEnd(new char[1]);
        int index;
        for (index = 0; index < fontName.Length; index++)
        {
            char c = fontName[index];
            if (c == '\0')
            {
                fontName = fontName.Substring(0, index);
                break;
            }
        }
    }
    internal TextMeasurer CreateFont()
    {
        return FontCatalog.GetInstance().MeasureFont(fontName, GetFontSize(), GetFontStyle());
    }
    /// <summary>
    /// The result is cached in style. After the first non-Regular result, later changes to weight
    /// or the flags are ignored, while a Regular result is recomputed on each call. A weight of 700
    /// or more adds Bold, so weight 700 with italic gives Bold | Italic.
    /// </summary>
    internal FontStyle GetFontStyle()
    {
        if (style != 0)
        {
            return style;
        }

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
    /// <summary>
    /// The sign of height is dropped and the magnitude is scaled by 0.96, so -20 gives 19.2. A zero
    /// height gives 12.
    /// </summary>
    private float GetFontSize()
    {
        if (height != 0)
        {
            return Math.Abs(height) * 0.96f;
        }

        return 12.0f;
    }
    RecordKind IUnsignedValue.Context()
    {
        return RecordKind.Font;
    }
    public uint Mask()
    {
        return mask;
    }
    public void Ordinal(uint value)
    {
        mask = value;
    }
    /// <summary>
    /// The value is stored in tenths, so 150 gives 15.0.
    /// </summary>
    internal float GetLineSpacing()
    {
        return lineSpacing / 10.0f;
    }
    internal string GetFontName()
    {
        return fontName;
    }
    internal void SetFontName(string name)
    {
        fontName = name;
    }
    internal Encoding GetEncoding()
    {
        int codePage = EncodingDetector.GetCodePage(GetCharset(), 1252);
        return Encoding.GetEncoding(codePage);
    }
    internal int GetCharset()
    {
        return charset;
    }
}
