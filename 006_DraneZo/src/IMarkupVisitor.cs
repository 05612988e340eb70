/// <summary>
/// Visitor with nine Visit overloads, one per markup input type; the argument's static type selects
/// the overload at compile time.
/// </summary>
internal interface IMarkupVisitor
{
    void Visit(IVisitInput input);
    void Visit(IVisitInput2 input);
    void Visit(IVisitInput3 input);
    void Visit(IVisitInput4 input);
    void Visit(IVisitInput5 input);
    void Visit(IVisitInput6 input);
    void Visit(IVisitInput7 input);
    void Visit(IVisitInput8 input);
    void Visit(IMarkupNode input);
}
