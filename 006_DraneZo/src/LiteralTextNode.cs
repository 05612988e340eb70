/// <summary>
/// A FontNode2 that passes its four values to the base and returns the fixed string it was given as
/// its text.
/// </summary>
internal sealed class LiteralTextNode : FontNode2
{
    private readonly string text;

    internal LiteralTextNode(PrimitiveValue first, PrimitiveValue second, PrimitiveValue third, PrimitiveValue fourth, string text)
        : base(first, second, third, fourth)
    {
        this.text = text;
    }

    public override string GetText()
    {
        return text;
    }
}
