/// <summary>
/// Visits an IStringWriter.
/// </summary>
internal interface IVisitor
{
    void Visit(IStringWriter writer);
}
