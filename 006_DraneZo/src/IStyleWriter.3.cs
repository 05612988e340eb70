/// <summary>
/// A style writer with Begin and End calls and setters for bold, italic, size, font name and named
/// properties.
/// </summary>
internal interface IStyleWriter {
    void SetBold(bool bold);
    void SetProperty(string name, string value);
    void SetSize(int size);
    void SetFontName(string fontName);
    void Begin();
    void SetItalic(bool italic);
    void End();
}
