/// <summary>
/// Visitor contract with one Visit method that takes a ValueStack.
/// </summary>
internal interface IValueStackVisitor
{
    void Visit(ValueStack p0);
}
