/// <summary>
/// Visitor with one Visit overload for each of five item types.
/// </summary>
internal interface IVisitor6
{
    void Visit(zff item);
    void Visit(eaz item);
    void Visit(rti item);
    void Visit(aci item);
    void Visit(sgt item);
}
