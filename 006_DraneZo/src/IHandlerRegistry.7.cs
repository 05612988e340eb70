/// <summary>
/// Accepts an IEntityVisitor and returns nothing.
/// </summary>
internal interface IHandlerRegistry
{
    void Accept(IEntityVisitor visitor);
}
