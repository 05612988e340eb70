/// <summary>
/// Visitor with one Visit overload per node type, selected by the argument's static type.
/// </summary>
internal interface IVisitor5
{
    void Visit(frq value);
    void Visit(qxg value);
    void Visit(ouh value);
    void Visit(aato value);
}
