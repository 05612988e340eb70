/// <summary>
/// Delegate for a parameterless action that returns nothing.
/// </summary>
internal delegate void Callback();
