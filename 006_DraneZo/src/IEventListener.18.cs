/// <summary>
/// COM-visible, exported DOM EventListener contract; its handleEvent method receives a qpy event.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("EventListener")]
[ComVisible(CompatibilityLevel.Exchange | CompatibilityLevel.Stable)]
interface IEventListener
{
    [DomName("handleEvent")]
    void HandleEvent(qpy evt);
}
