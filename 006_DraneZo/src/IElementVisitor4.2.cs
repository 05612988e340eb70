/// <summary>
/// Visitor contract with one Visit overload for each of five element types.
/// </summary>
internal interface IElementVisitor4
{
    void Visit(qat element);
    void Visit(vcd element);
    void Visit(oeq element);
    void Visit(aand element);
    void Visit(oqv element);
}
