/// <summary>
/// Supplies fixed metrics for one fixed-pitch font. Its names and encoding come from StringDecoder2
/// once per type, its metrics are constants in font units, and its 256-slot width table is filled
/// at type load. Every Scale method multiplies the requested size by a stored constant and divides
/// by nothing. Glyph lookups go through an EncodingEntry built from the same name GetEncodingName
/// returns, and characters with no mapping are handed to AddGuess.
/// </summary>
internal sealed class StandardFont : FontMetricsBase {
    private static string fontName = StringDecoder2.GetString(1580665327);
    private static string fullName = StringDecoder2.GetString(1579545140);
    /// <summary>
    /// GetAliases returns this shared list itself, so a change made through any instance is seen by
    /// all of them.
    /// </summary>
    private static global::System.Collections.Generic.List<string> aliases = new global::System.Collections.Generic.List<string>(new string[] { StringDecoder2.GetString(1580498014) });
    private static string encodingName = StringDecoder2.GetString(1580230329);
    /// <summary>
    /// These metric constants are only ever multiplied by size. For example, ScaleAscent(12) gives
    /// 12 * 562 = 6744 and ScaleItalicAngle(10) gives -1570.
    /// </summary>
    private static int ascent = 562;
    private static int descent = 426;
    private static int capHeight = 629;
    private static int italicAngle = -157;
    /// <summary>
    /// Inclusive bounds of the range GetWidths copies out.
    /// </summary>
    private static int firstChar = 32;
    private static int lastChar = 255;
    private static int xHeight = 865;
    private static int stemWidth = 285;
    /// <summary>
    /// Indexed directly by character code, so only codes 0 to 255 are valid. Codes the static
    /// constructor doesn't set keep width 0.
    /// </summary>
    private static int[] widths = new int[256];

    /// <summary>
    /// Every entry set here is 600, which matches IsFixedPitch. No code below 32 is set, and
    /// GetWidths skips those codes.
    /// </summary>
    static StandardFont() {
        widths[65] = 600; widths[198] = 600; widths[193] = 600; widths[194] = 600; widths[196] = 600;
        widths[192] = 600; widths[197] = 600; widths[195] = 600; widths[66] = 600; widths[67] = 600;
        widths[199] = 600; widths[68] = 600; widths[69] = 600; widths[201] = 600; widths[202] = 600;
        widths[203] = 600; widths[200] = 600; widths[208] = 600; widths[128] = 600; widths[70] = 600;
        widths[71] = 600; widths[72] = 600; widths[73] = 600; widths[205] = 600; widths[206] = 600;
        widths[207] = 600; widths[204] = 600; widths[74] = 600; widths[75] = 600; widths[76] = 600;
        widths[77] = 600; widths[78] = 600; widths[209] = 600; widths[79] = 600; widths[140] = 600;
        widths[211] = 600; widths[212] = 600; widths[214] = 600; widths[210] = 600; widths[216] = 600;
        widths[213] = 600; widths[80] = 600; widths[81] = 600; widths[82] = 600; widths[83] = 600;
        widths[138] = 600; widths[84] = 600; widths[222] = 600; widths[85] = 600; widths[218] = 600;
        widths[219] = 600; widths[220] = 600; widths[217] = 600; widths[86] = 600; widths[87] = 600;
        widths[88] = 600; widths[89] = 600; widths[221] = 600; widths[159] = 600; widths[90] = 600;
        widths[142] = 600; widths[97] = 600; widths[225] = 600; widths[226] = 600; widths[180] = 600;
        widths[228] = 600; widths[230] = 600; widths[224] = 600; widths[38] = 600; widths[229] = 600;
        widths[94] = 600; widths[126] = 600; widths[42] = 600; widths[64] = 600; widths[227] = 600;
        widths[98] = 600; widths[92] = 600; widths[124] = 600; widths[123] = 600; widths[125] = 600;
        widths[91] = 600; widths[93] = 600; widths[166] = 600; widths[149] = 600; widths[99] = 600;
        widths[231] = 600; widths[184] = 600; widths[162] = 600; widths[136] = 600; widths[58] = 600;
        widths[44] = 600; widths[169] = 600; widths[164] = 600; widths[100] = 600; widths[134] = 600;
        widths[135] = 600; widths[176] = 600; widths[168] = 600; widths[247] = 600; widths[36] = 600;
        widths[101] = 600; widths[233] = 600; widths[234] = 600; widths[235] = 600; widths[232] = 600;
        widths[56] = 600; widths[133] = 600; widths[151] = 600; widths[150] = 600; widths[61] = 600;
        widths[240] = 600; widths[33] = 600; widths[161] = 600; widths[102] = 600; widths[53] = 600;
        widths[131] = 600; widths[52] = 600; widths[103] = 600; widths[223] = 600; widths[96] = 600;
        widths[62] = 600; widths[171] = 600; widths[187] = 600; widths[139] = 600; widths[155] = 600;
        widths[104] = 600; widths[45] = 600; widths[105] = 600; widths[237] = 600; widths[238] = 600;
        widths[239] = 600; widths[236] = 600; widths[106] = 600; widths[107] = 600; widths[108] = 600;
        widths[60] = 600; widths[172] = 600; widths[109] = 600; widths[175] = 600; widths[181] = 600;
        widths[215] = 600; widths[110] = 600; widths[57] = 600; widths[241] = 600; widths[35] = 600;
        widths[111] = 600; widths[243] = 600; widths[244] = 600; widths[246] = 600; widths[156] = 600;
        widths[242] = 600; widths[49] = 600; widths[189] = 600; widths[188] = 600; widths[185] = 600;
        widths[170] = 600; widths[186] = 600; widths[248] = 600; widths[245] = 600; widths[112] = 600;
        widths[182] = 600; widths[40] = 600; widths[41] = 600; widths[37] = 600; widths[46] = 600;
        widths[183] = 600; widths[137] = 600; widths[43] = 600; widths[177] = 600; widths[113] = 600;
        widths[63] = 600; widths[191] = 600; widths[34] = 600; widths[132] = 600; widths[147] = 600;
        widths[148] = 600; widths[145] = 600; widths[146] = 600; widths[130] = 600; widths[39] = 600;
        widths[114] = 600; widths[174] = 600; widths[115] = 600; widths[154] = 600; widths[167] = 600;
        widths[59] = 600; widths[55] = 600; widths[54] = 600; widths[47] = 600; widths[32] = 600;
        widths[163] = 600; widths[116] = 600; widths[254] = 600; widths[51] = 600; widths[190] = 600;
        widths[179] = 600; widths[152] = 600; widths[153] = 600; widths[50] = 600; widths[178] = 600;
        widths[117] = 600; widths[250] = 600; widths[251] = 600; widths[252] = 600; widths[249] = 600;
        widths[95] = 600; widths[118] = 600; widths[119] = 600; widths[120] = 600; widths[121] = 600;
        widths[253] = 600; widths[255] = 600; widths[165] = 600; widths[122] = 600; widths[158] = 600;
        widths[48] = 600;
    }

    public override string GetEncodingName() { return encodingName; }
    public override string GetFontName() { return fontName; }
    public override string GetFontNameCopy() { return GetFontName(); }
    public override string GetFullName() { return fullName; }
    public override global::System.Collections.Generic.List<string> GetAliases() { return aliases; }
    public override TypeKind GetFontFormat() { return TypeKind.Horizontal; }
    /// <summary>
    /// The caller gets size times font units, so ScaleCapHeight(10) returns 6290.
    /// </summary>
    public override int ScaleCapHeight(int size) { return size * capHeight; }
    public override int ScaleAscent(int size) { return size * ascent; }
    public override int ScaleItalicAngle(int size) { return size * italicAngle; }
    public override int ScaleDescent(int size) { return size * descent; }

    public int GetFirstChar() { return firstChar; }
    public int GetLastChar() { return lastChar; }
    /// <summary>
    /// A code outside 0 to 255 throws IndexOutOfRangeException. ScaleWidth(code, 10) gives 6000 for
    /// a set code and 0 for an unset one.
    /// </summary>
    public override int ScaleWidth(int code, int size) { return size * widths[code]; }
    public override int ScaleStemWidth(int size) { return size * stemWidth; }
    public override int ScaleXHeight(int size) { return size * xHeight; }

    /// <summary>
    /// Copies widths[32] through widths[255], so the result has 224 entries and dest[i] holds the
    /// width of code i + 32. Callers get a copy they can change freely.
    /// </summary>
    public override int[] GetWidths() {
        int[] dest = new int[GetLastChar() - GetFirstChar() + 1];
        global::System.Array.Copy(widths, GetFirstChar(), dest, 0, GetLastChar() - GetFirstChar() + 1);
        return dest;
    }

    public override bool IsFixedPitch() { return true; }

    /// <summary>
    /// There is no kerning, and each call returns a new empty dictionary.
    /// </summary>
    public override global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<int, int>> GetKerningPairs() {
        return new global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<int, int>>();
    }

    /// <summary>
    /// Built per instance from the same decoded name as encodingName, so lookups agree with the
    /// reported encoding name.
    /// </summary>
    private EncodingEntry encoding = EncodingEntry.FromName(StringDecoder2.GetString(1580230329));

    public StandardFont(bool flag) {
    }

    /// <summary>
    /// Increment runs on every call, before the lookup. A null character from the encoding means no
    /// mapping, so the character goes to AddGuess and GuessGame.Separator is returned in its place.
    /// </summary>
    public override char GetGlyph(char ch) {
        Increment();
        char f = encoding.GetGlyph(ch);
        if (f == '\0')
        {
            AddGuess(ch);
            return GuessGame.Separator;
        }
        return f;
    }

    /// <summary>
    /// Reads the same mapping as GetGlyph but calls neither Increment nor AddGuess. Since char is
    /// unsigned, the comparison is true for any nonzero result.
    /// </summary>
    public override bool HasGlyph(char c) {
        return this.encoding.GetGlyph(c) > '\0';
    }
}
