/// <summary>
/// A visitor receiving start, end and text callbacks for token slices. Empty is one shared
/// instance, created by the static constructor, whose three callbacks do nothing. It can be used
/// wherever a visitor is required but no output is wanted.
/// </summary>
internal abstract class NodeVisitor6
{
    private sealed class EmptyNodeVisitor : NodeVisitor6
    {
        public override void VisitStart(TokenKind6 kind, TokenSlice slice)
        {
        }

        public override void VisitEnd(TokenKind6 kind, TokenSlice slice)
        {
        }

        public override void VisitText(TokenSlice slice)
        {
        }
    }

    public abstract void VisitStart(TokenKind6 kind, TokenSlice slice);

    public abstract void VisitEnd(TokenKind6 kind, TokenSlice slice);

    public abstract void VisitText(TokenSlice slice);

    public static readonly NodeVisitor6 Empty;

    static NodeVisitor6()
    {
        NodeVisitor6.Empty = new EmptyNodeVisitor();
    }
}
