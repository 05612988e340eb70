/// <summary>
/// Getter and setter pairs for output settings: color options, font options, font embedding, a
/// spacing writer factory, an optimization flag, the encoding value and a password string.
/// </summary>
internal interface IOutputOptions
{
    ColorOptions GetColorOptions();

    void SetColorOptions(ColorOptions p0);

    FontOptions2 GetFontOptions();

    void SetFontOptions(FontOptions2 p0);

    bool IsEmbedFonts();

    void SetEmbedFonts(bool p0);

    IWriterFactory GetSpacing();

    void SetSpacing(IWriterFactory p0);

    bool IsOptimized();

    void SetOptimized(bool p0);

    BrowserWindow GetEncoding();

    void SetEncoding(BrowserWindow p0);

    string GetPassword();

    void SetPassword(string p0);
}
