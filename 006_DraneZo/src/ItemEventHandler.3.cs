/// <summary>
/// Delegate shaped like an event handler, taking a sender and EventData and returning nothing.
/// </summary>
internal delegate void ItemEventHandler(object sender, EventData e);
