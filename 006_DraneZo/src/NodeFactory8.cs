/// <summary>
/// Parses each value string as a box length resolved against the canvas.
/// </summary>
internal sealed class NodeFactory8 : ParserBase2<Quantity2>
{
    protected override Quantity2 ParseValue(Canvas canvas, string value)
    {
        return ResolveBoxLength(canvas, value);
    }
}
