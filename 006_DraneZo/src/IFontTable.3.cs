/// <summary>
/// Font lookup by key, plus two glyph getters and a metrics getter that each take an integer index.
/// </summary>
internal interface IFontTable
{
    IElementVisitor2 Lookup(ILookupKey key);
    BorderElement GetGlyph(int index);
    BorderElement GetGlyph2(int index);
    BorderInfo2 GetMetrics(int index);
}
