/// <summary>
/// Delegate for a plain callback that takes no arguments and returns nothing.
/// </summary>
internal delegate void Callback();
