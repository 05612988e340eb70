/*
 * Script-visible event listener with one handleEvent method receiving a DomEvent.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("EventListener")]
[Scope(ElementKind.Object)]
internal interface IEventListener
{
	[Tag("handleEvent")]
	void HandleEvent(DomEvent domEvent);
}
