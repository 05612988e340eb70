/// <summary>
/// Script-exposed factory mapped to the DOM createEvent method, taking an event type string.
/// </summary>
[Scriptable]
[ComType(ExposureLevel.Full)]
[System.Runtime.InteropServices.ComVisible(true)]
internal interface IEventFactory
{
    [DomName("createEvent")]
    wmb CreateEvent(string eventType);
}
