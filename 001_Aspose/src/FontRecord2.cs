/*
 * Fills a tagged block with one font's properties. SetTag fixes the record type, and WriteFontData
 * sizes the payload from the font name, then writes height, style flags, colour, weight,
 * escapement, underline, family, charset and the name at fixed offsets.
 */
using System;
using Aspose.Cells;

internal sealed class FontRecord2 : TaggedBlock
{
    internal FontRecord2()
    {
        SetTag(49);
    }

    [BoolFlag(true)]
    internal void WriteFontData(Font font, bool bExtraBook)
    {
        byte[] nameBytes = System.Text.Encoding.Unicode.GetBytes(font.Name);
        ushort options;
        int nameLength = font.Name.Length;
        // The payload is 16 fixed bytes plus two bytes per UTF-16 character, so a 10-character
        // name gives 36.
        SetSize((short)(16 + 2 * nameLength));
        Data = new byte[GetSize()];
        // Only the low eight bits of the character count fit in this byte.
        Data[14] = (byte)nameLength;
        Data[15] = 1;
        Array.Copy(nameBytes, 0, Data, 16, 2 * nameLength);
        // Multi-byte fields are copied from BitConverter, so they follow the machine's byte order.
        Array.Copy(BitConverter.GetBytes((short)font.GetHeightInTwips()), 0, Data, 0, 2);
        options = 0;
        if (font.IsBold)
        {
            options |= 1;
        }

        if (font.IsItalic)
        {
            options |= 2;
        }

        if (font.IsStrikeout)
        {
            options |= 8;
        }

        Array.Copy(BitConverter.GetBytes(options), 0, Data, 2, 2);
        bool err = true;
        int colorIndex = font.GetColorIndex(bExtraBook, out err);
        // A colour index of -1 is stored as bytes 255 and 127, which is 0x7FFF read little-endian.
        if (colorIndex == -1)
        {
            Data[4] = 255;
            Data[5] = 127;
        }
        else
        {
            Array.Copy(BitConverter.GetBytes((ushort)colorIndex), 0, Data, 4, 2);
        }

        Array.Copy(BitConverter.GetBytes((short)font.GetWeight()), 0, Data, 6, 2);
        Array.Copy(BitConverter.GetBytes((short)font.GetEscapement()), 0, Data, 8, 2);
        // Underline types not listed leave byte 10 at zero, as the array was freshly allocated.
        switch (font.Underline)
        {
            case Aspose.Cells.FontUnderlineType.Accounting:
                Data[10] = 33;
                break;
            case Aspose.Cells.FontUnderlineType.Double:
                Data[10] = 2;
                break;
            case Aspose.Cells.FontUnderlineType.DoubleAccounting:
                Data[10] = 34;
                break;
            case Aspose.Cells.FontUnderlineType.Single:
                Data[10] = 1;
                break;
        }

        Data[11] = font.Family;
        Data[12] = (byte)font.Charset;
        Data[13] = 0;
    }
}
