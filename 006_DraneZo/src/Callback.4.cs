/// <summary>
/// Delegate for any method that takes no arguments and returns nothing.
/// </summary>
internal delegate void Callback();
