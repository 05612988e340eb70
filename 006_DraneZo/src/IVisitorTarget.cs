/// <summary>
/// Accepts an IVisitor5 through its single Accept method.
/// </summary>
internal interface IVisitorTarget {
    void Accept(IVisitor5 visitor);
}
