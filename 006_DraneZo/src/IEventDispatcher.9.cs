/*
 * Exposes dispatchEvent to script, taking an event handle and returning a bool.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVisibleWrapper]
[Attribute2((IAttributeValue2)3)]
internal interface IEventDispatcher
{
    [BindingName("dispatchEvent")]
    bool DispatchEvent(EventHandle handle);
}
