/// <summary>
/// Accepts an element visitor, in the visitor pattern.
/// </summary>
internal interface IElementAcceptor
{
    void Accept(IElementVisitor visitor);
}
