/// <summary>
/// Callback signature for element events, taking the sender and an ElementEventArgs payload.
/// </summary>
internal delegate void ElementEventHandler(object sender, ElementEventArgs args);
