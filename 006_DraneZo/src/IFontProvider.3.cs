/// <summary>
/// Declares font lookups by name: the family, two byte forms of the font data, and a brush paint
/// built from name, size and style.
/// </summary>
internal interface IFontProvider {
    string GetFontFamily(string fontName);

    byte[] GetFontData(string fontName);

    [NoCopy(true)]
    byte[] GetFontFileBytes(string fontName);

    BrushPaint CreateFont(string fontName, float size, System.Drawing.FontStyle style);
}
