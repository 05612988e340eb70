/*
 * Fully COM-exposed delegate invoked with a sender object and an EventPayload.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComType(ExposureLevel.Full)]
delegate void EventCallback(object sender, EventPayload payload);
