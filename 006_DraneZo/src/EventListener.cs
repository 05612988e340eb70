/*
 * Script-visible callback contract with one HandleEvent method that receives a joe event.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScriptType]
[XmlInterop("EventListener")]
[InteropLevel(InteropLevelKind.Full)]
internal interface EventListener
{
	[XmlInterop("handleEvent")]
	void HandleEvent(joe evt);
}
