/*
 * COM-visible dispatch interface whose CreateEvent is bound under the name createEvent.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Dispatch]
[ComPolicy(CompatibilityMode.Standards)]
internal interface IEventFactory
{
    [BindingName("createEvent")]
    IEvent CreateEvent(string eventType);
}
