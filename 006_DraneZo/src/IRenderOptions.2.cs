/// <summary>
/// Get and set pairs for render settings: color mode, quality, antialiasing, compression, an
/// IContentWriter orientation, a ReadContext format, and an output path string.
/// </summary>
interface IRenderOptions
{
    ColorMode GetColorMode();
    void SetColorMode(ColorMode colorMode);
    RenderQuality GetQuality();
    void SetQuality(RenderQuality quality);
    bool IsAntialiased();
    void SetAntialiased(bool antialiased);
    IContentWriter GetOrientation();
    void SetOrientation(IContentWriter orientation);
    bool IsCompressed();
    void SetCompressed(bool compressed);
    ReadContext GetFormat();
    void SetFormat(ReadContext format);
    string GetOutputPath();
    void SetOutputPath(string outputPath);
}
