internal interface IVisitable
{
    /// <summary>
    /// Visitor entry point that takes a NodeVisitor.
    /// </summary>
    void Accept(NodeVisitor visitor);
}
