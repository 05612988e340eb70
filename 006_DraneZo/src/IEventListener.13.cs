/// <summary>
/// Event listener contract that scripts see as EventListener, with one handleEvent callback.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[ScriptName("EventListener")]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal interface IEventListener
{
    [ScriptName("handleEvent")]
    void handleEvent(ContentBase evt);
}
