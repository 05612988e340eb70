/// <summary>
/// Event-style delegate taking a sender and ResultEventArgs.
/// </summary>
internal delegate void ResultCallback(object sender, ResultEventArgs args);
