/// <summary>
/// Delegate that receives a sender object and EventData, and is marked visible to COM.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Full)]
internal delegate void EventCallback(object p0, EventData p1);
