/// <summary>
/// Callback receiving a message string and returning nothing.
/// </summary>
internal delegate void MessageHandler(string message);
