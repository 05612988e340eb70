/// <summary>
/// Visitor contract with one Visit method that takes a dbq.
/// </summary>
internal interface IVisitor
{
    void Visit(dbq p0);
}
