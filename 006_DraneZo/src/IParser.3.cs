/// <summary>
/// Parses text against resources and settings; both methods return a bool and report an item, a
/// font program and a font name through out parameters, the second also taking an IActivatable.
/// </summary>
internal interface IParser {
    bool Parse(string text, IResourceDictionary resources, ParserSettings settings, bool strict, bool embedded, out IBookmarkItem item, out IFontProgram font, out string fontName);
    bool ParseWithOptions(string text, IResourceDictionary resources, ParserSettings settings, bool strict, bool embedded, IActivatable options, out IBookmarkItem item, out IFontProgram font, out string fontName);
}
