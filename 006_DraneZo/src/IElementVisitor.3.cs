/// <summary>
/// A contract with one Visit method that receives a RowVisitHandler.
/// </summary>
internal interface IElementVisitor
{
    void Visit(RowVisitHandler handler);
}
