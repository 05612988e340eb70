/// <summary>
/// Document writer contract whose Write targets a Stream; other members report its name and
/// compression and set culture, style, themes and elements. Encoding is read back as an IEncoding
/// but set from a BindOptions.
/// </summary>
internal interface IDocumentWriter4
{
    string Name();
    void Write(System.IO.Stream stream);
    void Flush();
    IEncoding Encoding();
    void Encoding(BindOptions value);
    bool IsCompressed();
    void Culture(System.Globalization.CultureInfo culture);
    void ApplyStyle(INamedIndex index);
    void ApplyTheme(ITheme theme);
    void AddElement(IElement element);
    void AddElement(IElementSpec spec);
    void RemoveTheme(ITheme theme);
}
