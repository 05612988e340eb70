/// <summary>
/// Abstract IRun base; subclasses must implement both HasContext and GetContext.
/// </summary>
internal abstract class ContextBase : IRun
{
    public abstract bool HasContext();
    public abstract igg GetContext();
}
