/*
 * Script-exposed factory that creates an event from its type name.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ExposedAttribute]
[ComponentFlags(SpecLevel.Level3)]
internal interface IEventFactory
{
    [BindingAttribute("createEvent")]
    IEvent CreateEvent(string eventType);
}
