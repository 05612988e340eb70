/// <summary>
/// Mutable parse node holding a span, depth, flags, kind, text and a parent link.
/// </summary>
internal sealed class ParseNode
{
    public int Start;
    public int End;
    public int Depth;
    public int Flags;
    public int Kind;
    public string Text;
    public ParseNode Parent;
}
