/// <summary>
/// Parses a string value into a CssValueList by handing it, with the canvas, to GetValueList.
/// </summary>
internal sealed class PageSizeLookup : ParserBase2<CssValueList>
{
    protected override CssValueList ParseValue(Canvas canvas, string value)
    {
        return GetValueList(canvas, value);
    }
}
