/*
 * Script-visible factory that creates a dwb event from its event type name.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[yov]
[Provider(ProviderKind.Script)]
internal interface IDomEventFactory
{
	[SerialName("createEvent")]
	dwb CreateEvent(string eventType);
}
