/// <summary>
/// Visitor with five Accept overloads, and the compile-time type of the argument picks the
/// overload.
/// </summary>
internal interface IElementVisitor3
{
    void Accept(sqx element);
    void Accept(pff element);
    void Accept(erz element);
    void Accept(xdr element);
    void Accept(yil element);
}
