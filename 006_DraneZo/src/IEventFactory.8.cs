/*
 * COM-visible, scriptable contract that creates a script event from an event type string.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[InterfaceVersion(VersionKind.V3)]
internal interface IEventFactory
{
	[JsName("createEvent")]
	ScriptEvent CreateEvent(string eventType);
}
