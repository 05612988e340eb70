/*
 * Exposes dispatchEvent to script and COM, taking an Event and returning a bool.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Bindable]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface IEventDispatcher
{
    [JsName("dispatchEvent")]
    bool DispatchEvent(Event evt);
}
