/// <summary>
/// Visitor with one Visit overload per node type; the static type of the argument picks which one
/// runs.
/// </summary>
interface INodeVisitor
{
    void Visit(skn p0);
    void Visit(hhj p0);
    void Visit(NamedLink p0);
    void Visit(ecl p0);
    void Visit(ipe p0);
}
