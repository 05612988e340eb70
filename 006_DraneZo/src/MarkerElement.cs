/// <summary>
/// A value node whose key and text are the single character U+000F. Accept calls ClipPath on the
/// context, and __nffe9dc188f2578eaab895e81 always returns 0.
/// </summary>
internal sealed class MarkerElement : ValueNode4
{
    public static readonly string Marker = new string(new char[1] { '\u000F' });

    public override string GetKey()
    {
        return Marker;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        context.ClipPath();
    }

    public override int __nffe9dc188f2578eaab895e81(string value)
    {
        return 0;
    }

    public override string ToString()
    {
        return Marker;
    }
}
