/// <summary>
/// Script-visible contract whose dispatchEvent sends an event and returns a boolean result.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Stable]
[ComInterfaceType(ComponentPriority.High)]
internal interface IEventDispatcher
{
    [ScriptName("dispatchEvent")]
    bool DispatchEvent(ContentBase evt);
}
