/// <summary>
/// Visits a handler registry in one call.
/// </summary>
internal interface IVisitor2
{
    void Visit(IHandlerRegistry registry);
}
