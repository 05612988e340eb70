/// <summary>
/// Visitor contract with a single Visit method that takes a zmx element.
/// </summary>
internal interface IElementVisitor
{
    void Visit(zmx element);
}
