/// <summary>
/// Visitor contract with one Visit overload for each of five element types.
/// </summary>
internal interface IElementVisitor
{
    void Visit(pfz element);
    void Visit(aabq element);
    void Visit(nbi element);
    void Visit(tap element);
    void Visit(hux element);
}
