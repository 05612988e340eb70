/// <summary>
/// Callback that takes a sender object and an evo argument and returns nothing.
/// </summary>
delegate void EventCallback(object p0, evo p1);
