/// <summary>
/// Declares nine Visit overloads, one per element type. The overload that runs is chosen by the
/// argument's compile-time type.
/// </summary>
internal interface IElementVisitor2 {
    void Visit(xk element);
    void Visit(hwd element);
    void Visit(avo element);
    void Visit(cbj element);
    void Visit(wzp element);
    void Visit(mmi element);
    void Visit(nhb element);
    void Visit(dcq element);
    void Visit(fhk element);
}
