/*
 * A COM-visible DOM EventListener binding; script calls handleEvent, which maps to HandleEvent
 * with a DomEvent.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomBinding]
[CssName("EventListener")]
[Binding(DomVersion.Level3)]
internal interface IEventListener
{
    [CssName("handleEvent")]
    void HandleEvent(DomEvent domEvent);
}
