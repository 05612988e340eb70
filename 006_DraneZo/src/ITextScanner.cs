/// <summary>
/// String transform that looks up glyphs by character code and reads styled text. It returns glyph
/// arrays for a text range, optionally keeping formatting, and several of its lookups take a type1
/// flag.
/// </summary>
internal interface ITextScanner : IStringTransform2
{
    AnnotationItem GetAnnotation();
    void Reset();
    string ReadText(string text, bool bold, bool italic);
    void SkipTo(ITextRange textExtractionPointInfo, bool retainFormatting);
    char PeekChar(int characterCode, bool type1);
    void ReadState(int characterCode, bool type1, ref CharSegment2 font);
    Glyph[] GetAllItems(ITextRange textExtractionPointInfo);
    Glyph[] GetAllItems(ITextRange textExtractionPointInfo, bool retainFormatting);
    Glyph GetItem(int characterCode);
    Glyph GetItem(int characterCode, bool type1);
}
