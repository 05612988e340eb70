/// <summary>
/// Exposes createEvent to script, which builds a DomEvent from an interface name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[BrowserWindow]
[Flags2(DispatchKind.DualInterface)]
internal interface IEventFactory
{
    [ScriptName("createEvent")]
    DomEvent CreateEvent(string eventInterface);
}
