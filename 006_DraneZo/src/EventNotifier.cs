/// <summary>
/// Event-handler-shaped delegate taking a sender object and an rkx argument and returning nothing.
/// </summary>
internal delegate void EventNotifier(object sender, rkx args);
