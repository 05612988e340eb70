/// <summary>
/// Callback that receives one string message and returns nothing.
/// </summary>
internal delegate void MessageCallback(string message);
