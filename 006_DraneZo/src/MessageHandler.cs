/// <summary>
/// Handler receiving a single message format string.
/// </summary>
internal delegate void MessageHandler(string messageFormat);
