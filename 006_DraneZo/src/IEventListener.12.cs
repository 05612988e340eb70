/*
 * COM-visible listener exposed to scripts as EventListener; its one method, handleEvent, receives
 * the event's IEventArgs.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomAttribute]
[ApiName("EventListener")]
[ComponentVersion(AttributeTarget.Public)]
internal interface IEventListener
{
    [ApiName("handleEvent")]
    void handleEvent(IEventArgs args);
}
