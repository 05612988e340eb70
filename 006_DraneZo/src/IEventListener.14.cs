/*
 * Script-bound EventListener contract with a single handleEvent method taking an IEvent.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;

using DraneZo;

[ComVisible(true)]
[LegacyAttribute]
[BindingAttribute("EventListener")]
[ComponentFlags(SpecLevel.Level3)]
internal interface IEventListener
{
    [BindingAttribute("handleEvent")]
    void HandleEvent(IEvent evt);
}
