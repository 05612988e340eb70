/// <summary>
/// Parses a named value into decoration flags for the given canvas.
/// </summary>
internal sealed class ElementFactory5 : ParserBase2<DecorationFlags>
{
    protected override DecorationFlags ParseValue(Canvas canvas, string name)
    {
        return GetDecorationFlags(canvas, name);
    }
}
