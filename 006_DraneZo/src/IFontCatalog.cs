/// <summary>
/// Resolves font names to file paths and font data, and builds TextFont instances from a size and a
/// style.
/// </summary>
internal interface IFontCatalog
{
    string ResolveFontPath(string name);

    byte[] LoadFontData(string name);

    [SkipPort(true)]
    byte[] LoadFontDataAsync(string name);

    TextFont CreateFont(string name, float size, System.Drawing.FontStyle style);
}
