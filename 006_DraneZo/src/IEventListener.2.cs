/// <summary>
/// Exposed to script as EventListener; its single handleEvent method receives ChangeEventArgs.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("EventListener")]
[ApiVersion(ApiVersionKind.Level3)]
internal interface IEventListener
{
    [DomName("handleEvent")]
    void HandleEvent(ChangeEventArgs evt);
}
