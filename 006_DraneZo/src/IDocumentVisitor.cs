/// <summary>
/// Visitor contract with one Visit overload each for aph, jzr and aby; the compiler picks the
/// overload from the argument's static type.
/// </summary>
interface IDocumentVisitor
{
    
    void Visit(aph p0);
    
    void Visit(jzr p0);
    
    void Visit(aby p0);
}
