/// <summary>
/// Builds the byte payload syg of a binary record with code 43 from a Font and its workbook.
/// Fixed-size attributes go at set offsets in the first 21 bytes, and the name follows from offset
/// 21.
/// </summary>
internal sealed class FontRecord : RecordBase
{
    internal FontRecord()
    {
        this.syh = 43;
    }

    internal void WriteFont(Aspose.Cells.Font font, Aspose.Cells.Workbook workbook)
    {
        // The buffer is 25 bytes plus two per name character, so a five-letter name gives 35
        // bytes.
        int length = 25 + font.Name.Length * 2;
        this.syg = new byte[length];
        System.Array.Copy((System.Array)(object)System.BitConverter.GetBytes((ushort)font.cfet()), 0, (System.Array)(object)syg, 0, 2);
        // Italic sets flag value 2 and strikeout sets flag value 8. Every other bit stays clear.
        int flags = 0;
        if (font.IsItalic)
        {
            flags |= 2;
        }
        if (font.IsStrikeout)
        {
            flags |= 8;
        }
        System.Array.Copy((System.Array)System.BitConverter.GetBytes((ushort)flags), 0, (System.Array)syg, 2, 2);
        System.Array.Copy((System.Array)System.BitConverter.GetBytes((ushort)font.cfer()), 0, (System.Array)syg, 4, 2);
        // Bytes 7 and 11 are never written and stay zero.
        syg[6] = font.cfep();
        syg[8] = (byte)FormatCodeConverter.FontUnderlineToCode(font.Underline);
        syg[9] = font.cfes();
        syg[10] = (byte)font.Charset;
        RecordBase.syi(syg, 12, font.cetw(), 64, workbook);
        syg[20] = FormatCodeConverter.FontSchemeCodeFromName(font.cfel());
        int offset = 21;
        offset = BinaryRecordCodec.WriteEmptyableString(syg, offset, font.Name);
    }
}
