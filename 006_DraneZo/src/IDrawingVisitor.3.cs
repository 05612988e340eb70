/// <summary>
/// Visitor contract with one Visit overload for each of nine element types; the overload is chosen
/// by the argument's compile-time type.
/// </summary>
internal interface IDrawingVisitor
{
    void Visit(tle element);
    void Visit(zts element);
    void Visit(myo element);
    void Visit(hjt element);
    void Visit(sge element);
    void Visit(xgs element);
    void Visit(lfg element);
    void Visit(kat element);
    void Visit(mno element);
}
