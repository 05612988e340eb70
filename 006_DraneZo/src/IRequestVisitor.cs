/// <summary>
/// Visitor contract with a single Visit for one request type.
/// </summary>
internal interface IRequestVisitor
{
    void Visit(aahs request);
}
