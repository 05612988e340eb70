/// <summary>
/// Event handler delegate that receives a sender object and an EventInfo.
/// </summary>
internal delegate void ObjectEventHandler(object sender, EventInfo e);
