/*
 * Rewrites the width at the start of a Type 2 charstring. The charstring is run through a
 * Type2Interpreter that feeds an OffsetTable. If that table's elv() array is empty, a width and a
 * zero move are put in front; otherwise the number before the matching elu() entry is replaced.
 * The overloads turn a glyph index or glyph name into charstring bytes, and WriteCharString stores
 * the result back in the font at that index.
 */
using System.Collections.Generic;

internal static class GlyphCharStringWriter
{
    public static byte[] BuildCharString(Aspose.Font.Cff.CffFont font, byte[] charString, int width)
    {
        Type2Interpreter interpreter = new Type2Interpreter(font.mjj().gny().mdl());
        OffsetTable table = new OffsetTable(interpreter);
        interpreter.SetHandler(table);
        interpreter.Process(new ByteSegment(charString, 0, charString.Length));
        if (table.elv().Length == 0)
        {
            List<byte> list = new List<byte>(charString);
            List<byte> list2 = new List<byte>();
            list2.AddRange(CffFontUtil.EncodeNumber(width));
            // In Type 2 charstrings byte 139 encodes the number 0 and byte 21 is the rmoveto
            // operator, so the prefix reads: width 0 0 rmoveto.
            list2.Add(139);
            list2.Add(139);
            list2.Add(21);
            list.InsertRange(0, list2);
            return list.ToArray();
        }
        return ReplaceLeadingNumber(charString, table, 0, width);
    }

    public static byte[] BuildCharString(Aspose.Font.Cff.CffFont font, int glyphIndex, int width)
    {
        return BuildCharString(font, font.mjj().hhj().GetSegmentBytes(glyphIndex), width);
    }

    public static byte[] BuildCharString(Aspose.Font.Cff.CffFont font, Aspose.Font.Glyphs.GlyphId glyphId, int width)
    {
        if (glyphId is Aspose.Font.Glyphs.GlyphUInt32Id)
        {
            return BuildCharString(font, (int)((Aspose.Font.Glyphs.GlyphUInt32Id)glyphId).Value, width);
        }
        // Any GlyphId that is not a GlyphUInt32Id is cast to GlyphStringId and resolved by name
        // through mjq. Any other subtype fails the cast with InvalidCastException.
        return BuildCharString(font, font.mjq(((Aspose.Font.Glyphs.GlyphStringId)glyphId).Value), width);
    }

    public static void WriteCharString(Aspose.Font.Cff.CffFont font, int glyphIndex, int width)
    {
        byte[] data = BuildCharString(font, glyphIndex, width);
        font.mjj().hhj().ReplaceSegment(data, glyphIndex);
    }

    public static void WriteCharString(Aspose.Font.Cff.CffFont font, Aspose.Font.Glyphs.GlyphId glyphId, int width)
    {
        if (glyphId is Aspose.Font.Glyphs.GlyphUInt32Id)
        {
            WriteCharString(font, (int)((Aspose.Font.Glyphs.GlyphUInt32Id)glyphId).Value, width);
            return;
        }
        WriteCharString(font, font.mjq(((Aspose.Font.Glyphs.GlyphStringId)glyphId).Value), width);
    }

    private static byte[] ReplaceLeadingNumber(byte[] charString, OffsetTable table, int index, int width)
    {
        int num = table.elv()[index];
        int num2 = FindEntryIndex(table, num);
        // num3 is the gvk of the entry before the matching one, or -1 when the match is the first
        // entry. So num3 + 1 is where the number to replace begins.
        int num3 = ((num2 != 0) ? table.elu()[num2 - 1].gvk : (-1));
        int num4 = 0;
        // The first byte sets the encoded length, following the Type 2 number rules: 28 takes 3
        // bytes, 32–246 take one, 247–254 take two, and 255 takes five. Any other byte leaves num4
        // at 0, so the width is inserted and nothing is removed. For example, a leading 247 and
        // the byte after it are both replaced.
        byte b = charString[num3 + 1];
        if (b == 28)
        {
            num4 = 3;
        }
        else if (b > 31 && b < 247)
        {
            num4 = 1;
        }
        else if (b > 246 && b < 255)
        {
            num4 = 2;
        }
        else if (b == byte.MaxValue)
        {
            num4 = 5;
        }
        List<byte> list = new List<byte>(charString);
        list.RemoveRange(num3 + 1, num4);
        list.InsertRange(num3 + 1, CffFontUtil.EncodeNumber(width));
        return list.ToArray();
    }

    private static int FindEntryIndex(OffsetTable table, int position)
    {
        for (int i = 0; i < table.elu().Length; i++)
        {
            if (table.elu()[i].gvk == position)
            {
                return i;
            }
        }
        return -1;
    }
}
