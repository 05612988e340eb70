/// <summary>
/// Visits a single xrf sink through one Visit method.
/// </summary>
internal interface IVisitor3
{
    void Visit(xrf sink);
}
