/// <summary>
/// Describes one character through its symbol, plus its glyph, advance and ascent as ints.
/// </summary>
internal interface ICharMetrics
{
    char GetSymbol();
    int GetGlyph();
    int GetAdvance();
    int GetAscent();
}
