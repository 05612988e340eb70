/// <summary>
/// Delegate for a parameterless method that returns nothing.
/// </summary>
internal delegate void Callback();
