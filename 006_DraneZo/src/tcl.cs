/// <summary>
/// Handler that receives a single message string.
/// </summary>
internal delegate void MessageHandler(string message);
