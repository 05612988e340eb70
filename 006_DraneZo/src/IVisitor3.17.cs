/// <summary>
/// Visits xau items through its single Visit method.
/// </summary>
internal interface IVisitor3
{
    void Visit(xau item);
}
