/// <summary>
/// A visitor with one Visit overload per node type, eleven in all, picked at compile time by the
/// argument's static type.
/// </summary>
internal interface IVisitor6
{
    void Visit(fox node);
    void Visit(tox node);
    void Visit(but node);
    void Visit(kqs node);
    void Visit(bih node);
    void Visit(voa node);
    void Visit(aacd node);
    void Visit(cbt node);
    void Visit(svl node);
    void Visit(ogh node);
    void Visit(unt node);
}
