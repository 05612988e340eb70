/// <summary>
/// Double-dispatch node: both AcceptVisitor overloads call VisitVem with this instance on the given
/// visitor, whatever the visitor's type.
/// </summary>
[System.Serializable]
internal sealed class VisitorAcceptor2 : TextLabel
{
    public override void AcceptVisitor(NodeVisitor8 a)
    {
        NodeVisitor8 b = a;
        VisitorAcceptor2 c = this;

        b.VisitVem(c);
    }

    public override void AcceptVisitor(ElementRenderer4 a)
    {
        ElementRenderer4 b = a;
        VisitorAcceptor2 c = this;

        b.VisitVem(c);
    }
}
