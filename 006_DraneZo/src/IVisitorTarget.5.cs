/// <summary>
/// Visitor-pattern entry point that accepts a NodeVisitor.
/// </summary>
internal interface IVisitorTarget
{
    void Accept(NodeVisitor visitor);
}
