/// <summary>
/// Creates a header, adds image bytes, image resources, stream files, media and HTML pages by name,
/// returning strings for all but media. It also stores and looks up string resources by key,
/// formats cell references from row and column, and reports a base URL.
/// </summary>
internal interface ITextCodec {
    PathParts CreateHeader();
    string AddImageBytes(byte[] data, ImageFormat5 format, string name);
    string AddImageResource(byte[] data, ImageFormat5 format, string name);
    bool TryGetResource(string key, ref string value);
    void RegisterResource(string key, string value);
    string AddStreamFile(System.IO.Stream stream, string name);
    void AddStreamMedia(System.IO.Stream stream, string name);
    string FormatCellRef(int row, int column);
    string AddHtmlPage(System.IO.Stream stream, string name);
    string GetBaseUrl();
}
