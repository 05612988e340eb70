/// <summary>
/// Callback delegate that receives one message string.
/// </summary>
internal delegate void MessageCallback(string message);
