/// <summary>
/// Visitor that visits one element acceptor.
/// </summary>
internal interface IVisitor
{
    void Visit(IElementAcceptor acceptor);
}
