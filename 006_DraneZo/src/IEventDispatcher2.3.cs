/*
 * COM-visible contract exposing dispatchEvent to script; it takes a wez event and returns a bool.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomMethod]
[Exposure(ExposureLevel.All)]
internal interface IEventDispatcher2
{
    [DomName("dispatchEvent")]
    bool DispatchEvent(wez evt);
}
