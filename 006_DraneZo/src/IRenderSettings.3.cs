/// <summary>
/// Read-only settings contract that mixes font, printer and page queries. It gives names for the
/// font, family, printer, device and media; trays, paper, copies, margins and dash pattern; size,
/// resolution, page range and image quality values; and colour, duplex, landscape and embedding
/// flags, plus a raw stream and data. It also measures text, characters, glyphs and sizes at a
/// given float size, checks whether text is supported, creates bold or italic font files through
/// CreatePen, and returns cells by index.
/// </summary>
internal interface IRenderSettings
{
    string GetFontName();
    string GetFontFamily();
    string GetPrinterName();
    string GetDeviceName();
    string GetMediaName();
    IIndexedList GetTrays();
    PaperSize GetPaper();
    int GetCopies();
    DashPattern GetDashPattern();
    ClipShape GetMargins();
    int GetWidth();
    int GetHeight();
    int GetDpiX();
    int GetDpiY();
    int GetTop();
    int GetLeft();
    int GetRight();
    int GetBottom();
    int GetStartPage();
    int GetEndPage();
    int GetPageCount();
    int GetBitDepth();
    int GetResolution();
    int GetBrightness();
    int GetContrast();
    int GetQuality();
    float GetScale();
    bool IsColor();
    bool IsDuplex();
    bool IsLandscape();
    IStreamProvider3 GetStream();
    bool IsEmbedded();
    byte[] GetData();
    short GetWeight();
    short? GetMinimumSize();
    short? GetOptionalSize();
    float MeasureString(string text, float size);
    float MeasureString(string text, int start, int length, float size);
    float MeasureChar(char value, float size);
    float MeasureGlyph(int glyph, float size);
    float MeasureSize(float width, float height);
    bool Supports(string text);
    IFontFile CreatePen(bool bold, bool italic);
    IFontFile CreatePen(bool bold);
    Cell2 GetCell(int index);
}
