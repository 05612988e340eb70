/// <summary>
/// Delegate that receives one optional message string and returns nothing.
/// </summary>
internal delegate void MessageCallback(string? message);
