/// <summary>
/// Node keyed by the single control character 0x0E that resets the current transform.
/// </summary>
internal sealed class MarkerNode : ValueNode4
{
    public static readonly string marker = new string(new char[] { '\u000E' });

    public override string GetKey()
    {
        return marker;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        context.ResetTransform();
    }

    /// <summary>
    /// Takes up no width.
    /// </summary>
    public override int GetOffset(string text)
    {
        return 0;
    }

    public override string ToString()
    {
        return marker;
    }
}
