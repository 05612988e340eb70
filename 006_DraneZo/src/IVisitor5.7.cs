/// <summary>
/// Visits pxf nodes through a single Visit method.
/// </summary>
internal interface IVisitor5
{
    void Visit(pxf node);
}
