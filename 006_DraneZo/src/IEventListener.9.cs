/*
 * Script-visible EventListener whose handleEvent receives one dwb event object.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exclude]
[SerialName("EventListener")]
[Provider(ProviderKind.Script)]
internal interface IEventListener
{
	[SerialName("handleEvent")]
	void HandleEvent(dwb eventArgs);
}
