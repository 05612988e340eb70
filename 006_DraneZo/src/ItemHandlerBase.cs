/// <summary>
/// Abstract visitor over Listener containers; each subclass implements Visit.
/// </summary>
internal abstract class ItemHandlerBase : ITypedVisitor<Listener>
{
    public abstract void Visit(IContainer<Listener> container);
}
