/// <summary>
/// Abstract base for font decoders that read big-endian data into FontFileInfo and SoftFontEntry
/// objects. Its static helpers unpack packed fields: they write a value as binary text, cut
/// character ranges out of it, and parse each range in base 2 before passing it to a lookup in
/// FontCodeTables or ErrorMessageTable. Main reads from a two-byte buffer and prints the result.
/// </summary>
internal abstract class FontDataDecoder {
    internal abstract void WriteInt(BigEndianReader value, FontFileInfo seriesData, int labelFontSize);

    internal abstract void WriteString(BigEndianReader value, FontFileInfo seriesData, string fontName);

    internal abstract void WritePoint(BigEndianReader value, SoftFontEntry labelStyle);

    internal abstract void WritePoints(BigEndianReader value, SoftFontEntry labelStyle, SoftFontEntry categoryLabelStyle);

    internal static void WriteFontAttributes(Aspose.Pcl.Font.FontType fonttype, FontFileInfo seriesData) {
        seriesData.__nef654bfad039eb9b78be1234(FontTables2.GetWidthTable(fonttype));
        seriesData.SetGlyphOffsets(FontTables2.GetKerningTable(fonttype));
        seriesData.SetGlyphSizes(FontTables2.GetMetricsTable(fonttype));
    }

    internal static void ReadPackedInt(int value, FontFileInfo seriesData) {
        string bin = ByteConverter.ToBinaryString(value);

        int t = System.Convert.ToInt32(bin.Substring(31));
        seriesData.SetSlant(FontCodeTables.GetPosture(t));

        // Characters 28-29 and 23-26 of the binary text are separate bit fields; the character at
        // 27 is not read.
        int t1 = System.Convert.ToInt32(bin.Substring(28, 2), 2);
        seriesData.SetAppearanceSpacing(FontCodeTables.GetAppearanceWidth(t1));

        int t2 = System.Convert.ToInt32(bin.Substring(23, 4), 2);
        seriesData.SetStructure(FontCodeTables.GetFontStructure(t2));
    }

    internal static void ReadCharacterPair(byte[] numTwoBytes, FontFileInfo seriesData) {
        string f1 = ByteConverter.ToBinaryString(numTwoBytes[0]);
        string f2 = ByteConverter.ToBinaryString(numTwoBytes[1]);
        string finalString = f2 + f1;

        int t1 = System.Convert.ToInt32(finalString.Substring(0, 4), 2);
        seriesData.SetVendor(FontCodeTables.GetFontVendor(t1));

        int t2 = System.Convert.ToInt32(finalString.Substring(4), 2);
        string name = ErrorMessageTable.GetMessage(t2);
        if (name == null) {
            name = (t2 + FontCodeTables.GetFontVendorCode(seriesData.GetVendor())).ToString();
        }

        seriesData.SetCopyright(name);
    }

    internal static void ReadFlagAndChar(int value, FontFileInfo seriesData) {
        string bin = ByteConverter.ToBinaryString(value);

        int t1 = System.Convert.ToInt32(bin.Substring(8, 23), 2);
        seriesData.SetOffset(t1);

        int t = System.Convert.ToInt32(bin.Substring(0, 1), 2);
        // A 0 in the first character sets italic, and a 1 clears it.
        if (t == 0) {
            seriesData.SetItalic(true);
        } else {
            seriesData.SetItalic(false);
        }

        int t2 = System.Convert.ToInt32(bin.Substring(1, 6), 2);
        seriesData.__nfc151559f19d2cc22bbce8d2((char)t2);
    }

    internal static string StripNullChars(string value) {
        System.Text.StringBuilder returningString = new System.Text.StringBuilder();
        char[] letters = value.ToCharArray();

        // Every U+0000 character is dropped wherever it occurs, so A, NUL, B becomes AB.
        foreach (char c in letters) {
            if (c != 0) {
                returningString.Append(c);
            }
        }

        return returningString.ToString();
    }

    [System.STAThread]
    public static void Main(string[] argss) {
        byte[] completeBytes = new byte[] { 15, 0 };
        BigEndianReader store = new BigEndianReader(new System.IO.MemoryStream(completeBytes));
        System.Console.Out.WriteLine((int)store.beee());
    }
}
