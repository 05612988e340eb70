/// <summary>
/// Entry point of the visitor pattern that accepts a NodeVisitor.
/// </summary>
internal interface IVisitable
{
    void Accept(NodeVisitor visitor);
}
