/// <summary>
/// COM-visible abstract base: CanHandle tests a registry, and Handle returns an IQueryResult for
/// it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.Low)]
abstract class IFieldHandler
{
    public abstract bool CanHandle(IHandlerRegistry registry);
    public abstract IQueryResult Handle(IHandlerRegistry registry);
}
