/// <summary>
/// Handle receives an IActionRegistry and returns nothing.
/// </summary>
internal interface IEventSink
{
    void Handle(IActionRegistry p0);
}
