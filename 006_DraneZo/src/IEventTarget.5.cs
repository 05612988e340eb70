/*
 * Lets script dispatch an event to a target and get a boolean result.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[ComponentFlags(SpecLevel.Level3)]
internal interface IEventTarget
{
    [Binding("dispatchEvent")]
    bool dispatchEvent(IEvent evt);
}
