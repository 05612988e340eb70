/// <summary>
/// Register accepts an IEventRegistry so that handlers can be attached to it.
/// </summary>
interface IHandlerRegistry
{
    void Register(IEventRegistry p0);
}
