/// <summary>
/// Returns whether glyph metrics, render info and a state pass a check for a string buffer.
/// </summary>
internal interface IValidator4
{
    bool Validate(IStringBuffer font, Glyph[] symbolMetrics, RenderInfo glyphInfo, pcc state);
}
