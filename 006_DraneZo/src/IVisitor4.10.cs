/// <summary>
/// Single-method contract through which an object accepts an IElementVisitor2, as in the visitor
/// pattern.
/// </summary>
internal interface IVisitor4
{
    void Accept(IElementVisitor2 encoding);
}
