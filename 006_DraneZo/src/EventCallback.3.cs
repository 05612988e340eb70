/*
 * Event handler delegate that takes the sender and the event, and is marked visible to COM.
 */
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[ComponentFlags(SpecLevel.Level3)]
delegate void EventCallback(object sender, IEvent e);
