/// <summary>
/// A delegate that takes an EventTarget and a callback object and returns a HandlerResult.
/// </summary>
internal delegate HandlerResult ValueHandler(EventTarget self, object addEventListenerCallback);
