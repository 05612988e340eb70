/// <summary>
/// Form feed symbol; accepting it flushes the graphics context.
/// </summary>
internal sealed class PageBreakSymbol : ValueNode4
{
    /// <summary>
    /// A single U+000C character, used both as key and as text.
    /// </summary>
    public static readonly string FormFeed = new string(new char[] { '\u000C' });

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey() => FormFeed;

    public override void Accept(IGraphicsContext3 context)
    {
        context.Flush();
    }

    /// <summary>
    /// Always returns 0, whatever the input.
    /// </summary>
    public override int __nffe9dc188f2578eaab895e81(string value)
    {
        return 0;
    }

    public override string ToString()
    {
        return FormFeed;
    }
}
