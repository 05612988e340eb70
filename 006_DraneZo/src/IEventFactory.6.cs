/*
 * COM-visible factory whose createEvent, named for script, builds a ContentBase from an event type
 * string.
 */
using DraneZo.Annotations;
using DraneZo.Text;
using DraneZo.Forms;

[System.Runtime.InteropServices.ComVisible(true)]
[Stable]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal interface IEventFactory
{
    [ScriptName("createEvent")]
    ContentBase CreateEvent(string eventType);
}
