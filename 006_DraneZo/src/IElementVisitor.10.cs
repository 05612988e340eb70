/// <summary>
/// Visitor contract with one Visit method that takes an eji element.
/// </summary>
internal interface IElementVisitor
{
    void Visit(global::eji element);
}
