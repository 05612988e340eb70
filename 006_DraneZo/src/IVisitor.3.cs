/// <summary>
/// Visitor with one Visit overload for each of five item types.
/// </summary>
internal interface IVisitor
{
    void Visit(mji item);

    void Visit(gxa item);

    void Visit(eda item);

    void Visit(zmt item);

    void Visit(hib item);
}
