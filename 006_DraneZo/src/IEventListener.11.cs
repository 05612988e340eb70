/*
 * Script-visible event listener whose single handleEvent method receives a ksy event.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[jcd(oad.InterfaceIsIInspectable)]
[fxe("EventListener")]
[vgw]
internal interface IEventListener
{
    [fxe("handleEvent")]
    void HandleEvent(ksy p0);
}
