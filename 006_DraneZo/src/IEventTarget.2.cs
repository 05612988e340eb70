/*
 * Exposes dispatchEvent to script; it takes a DomEvent and returns a boolean.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[BrowserExposed]
[Binding(DomVersion.Level3)]
internal interface IEventTarget
{
    [CssName("dispatchEvent")]
    bool DispatchEvent(DomEvent domEvent);
}
