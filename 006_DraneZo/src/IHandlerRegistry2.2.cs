/// <summary>
/// Registers and unregisters log handlers.
/// </summary>
internal interface IHandlerRegistry2
{
    void Register(LogHandler p0);
    void Unregister(LogHandler p0);
}
