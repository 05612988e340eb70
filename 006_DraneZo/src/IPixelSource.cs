/// <summary>
/// Exposes a character, its CharCode, an amf glyph, a width, an index and a length.
/// </summary>
internal interface IPixelSource
{
    char GetChar();
    CharCode GetCharCode();
    amf GetGlyph();
    double GetWidth();
    int GetIndex();
    int GetLength();
}
