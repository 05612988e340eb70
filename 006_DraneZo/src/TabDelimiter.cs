/// <summary>
/// Represents a single tab character as a value node whose key and text are the tab, whose drawing
/// only strokes, and whose measured width is zero.
/// </summary>
internal sealed class TabDelimiter : ValueNode4
{
    public static readonly string Separator = new string('\t', 1);

    #region ValueNode4

    public override string GetKey()
    {
        return Separator;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        context.Stroke();
    }

    public override int Measure(string text)
    {
        return 0;
    }

    public override string ToString()
    {
        return Separator;
    }
    #endregion
}
