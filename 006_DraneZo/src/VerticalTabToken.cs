/// <summary>
/// Token whose key and text are one vertical-tab character; it weighs zero for any text and does
/// nothing when visited.
/// </summary>
internal sealed class VerticalTabToken : ValueNode4
{
    public static readonly string Separator = "\v";

    public override string GetKey()
    {
        return Separator;
    }

    public override void Accept(IGraphicsContext3 context)
    {
    }

    public override int GetWeight(string text)
    {
        return 0;
    }

    public override string ToString()
    {
        return Separator;
    }
}
