/// <summary>
/// Base class for font objects that turn the metrics in an ItemSettings into scaled values and a
/// font name. CreateFont picks the concrete subclass from the font kind. The constructor builds
/// fontName from the requested style and the font's own style bits. Most metric getters pass raw
/// values through ScaleToUnits, which maps them onto a 1000-unit scale of the font size.
/// </summary>
internal abstract class FontBase2 : IndexedItem6 {
    private System.Drawing.FontStyle fontStyle;
    protected ItemSettings fontInfo;
    private FontKind3 fontKind;
    protected string fontName;
    protected bool isSubset;
    protected FontBase2(GenerationContext a, System.Drawing.FontStyle b, ItemSettings c, FontKind3 d) : base(a) {
        fontStyle = b;
        fontInfo = c;
        fontKind = d;
        fontName = BuildBaseFontName();
    }
    [SkipPort(true)]
    public virtual void WriteFontData(System.IO.Stream a) {
    }
    /// <summary>
    /// Static, Dynamic and TrueTypeCollection share SubsetFontObject, which is the only class given
    /// the byte order. Type1 goes to FilteredTextWriter, and any other kind throws
    /// InvalidOperationException.
    /// </summary>
    public static FontBase2 CreateFont(GenerationContext a, System.Drawing.FontStyle b, ItemSettings c, FontKind3 d, ByteOrder2 e) {
        switch (d) {
        case FontKind3.Static:
        case FontKind3.Dynamic:
        case FontKind3.TrueTypeCollection:
            return new SubsetFontObject(a, b, c, d, e);
        case FontKind3.Type1:
            return new FilteredTextWriter(a, b, c, d);
        default:
            throw new System.InvalidOperationException(StringDecoder2.GetString(1580293174));
        }
    }
    /// <summary>
    /// Uses integer math that truncates toward zero: a value of 1638 at GetSize() 2048 gives
    /// 1638000 / 2048 = 799. A size of zero throws DivideByZeroException.
    /// </summary>
    protected int ScaleToUnits(int a) {
        return a * 1000 / fontInfo.GetSize();
    }
    public bool NeedsSyntheticItalic() {
        // True only when italic is requested but the font's style value lacks bit 2, so the slant
        // must be faked. The bold check below does the same with bit 1.
        return (fontStyle & System.Drawing.FontStyle.Italic) != 0 && ((int)fontInfo.GetStyle() & 2) == 0;
    }
    public bool NeedsSyntheticBold() {
        return (fontStyle & System.Drawing.FontStyle.Bold) != 0 && ((int)fontInfo.GetStyle() & 1) == 0;
    }
    public string GetFontName() {
        return fontName;
    }
    public int GetUnderlinePosition() {
        return -ScaleToUnits(fontInfo.GetHeight());
    }
    public int GetAscent() {
        return ScaleToUnits(fontInfo.GetWidth());
    }
    public int GetDescent() {
        return ScaleToUnits(fontInfo.GetCursor());
    }
    public int GetDescriptorFlags() {
        // Always sets 32, then adds 64 for style bit 2 and 262144 for style bit 1. A font with
        // both bits gives 262240.
        int a = 0;
        a = a | 32;
        if (((int)fontInfo.GetStyle() & 2) != 0) {
            a = a | 64;
        } else {
            a &= ~64;
        }
        if (((int)fontInfo.GetStyle() & 1) != 0) {
            a = a | 262144;
        } else {
            a &= ~262144;
        }
        return a;
    }
    public System.Drawing.RectangleF GetBoundingBox() {
        return new System.Drawing.RectangleF(ScaleToUnits(fontInfo.GetWeight()), ScaleToUnits(fontInfo.GetOffset()), ScaleToUnits(fontInfo.GetAnchor() - fontInfo.GetWeight()), ScaleToUnits(fontInfo.GetLimit() - fontInfo.GetOffset()));
    }
    public float GetItalicAngle() {
        return fontInfo.GetScale();
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal override FontType GetKeyType() {
        return FontType.Font;
    }
    internal FontKind3 GetFontKind() {
        return fontKind;
    }
    internal bool IsSubset() {
        return isSubset;
    }
    internal void SetSubset(bool a) {
        isSubset = a;
    }
    protected string GetPostScriptName() {
        string a = fontInfo.GetVersion();
        return a != null ? a : fontInfo.GetAuthor().Replace(StringDecoder2.GetString(1580706615), StringDecoder2.GetString(1580293338));
    }
    protected virtual string BuildBaseFontName() {
        System.Text.StringBuilder a = new System.Text.StringBuilder();
        // A prefix plus '+' is added only when the font is marked as a subset.
        if (IsSubset()) {
            a.Append(cachedName);
            a.Append('+');
        }
        a.Append(GetPostScriptName());
        if (NeedsSyntheticBold() && NeedsSyntheticItalic()) {
            a.Append(StringDecoder2.GetString(1580294043));
        } else if (NeedsSyntheticBold()) {
            a.Append(StringDecoder2.GetString(1580294053));
        } else if (NeedsSyntheticItalic()) {
            a.Append(StringDecoder2.GetString(1580294073));
        }
        // Removes every occurrence of the same decoded text that GetPostScriptName replaces,
        // including in names taken from GetVersion().
        return a.Replace(StringDecoder2.GetString(1580706615), string.Empty).ToString();
    }
}
