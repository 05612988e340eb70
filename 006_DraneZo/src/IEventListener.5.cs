/*
 * Script-visible EventListener callback, bound as handleEvent, taking a single event argument.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Element]
[BindingName("EventListener")]
[ComPolicy(CompatibilityMode.Full)]
internal interface IEventListener
{
    [BindingName("handleEvent")]
    void HandleEvent(IEvent evt);
}
