internal sealed class ItemBuilder2 : ParserBase2<BorderStyle4>
{
    /// <summary>
    /// Parsing is entirely delegated to the position-kind lookup.
    /// </summary>
    protected override BorderStyle4 ParseValue(Canvas canvas, string value)
    {
        return GetPositionKind(canvas, value);
    }
}
