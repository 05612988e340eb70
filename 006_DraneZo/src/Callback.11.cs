/// <summary>
/// Declares a parameterless delegate type that returns nothing.
/// </summary>
internal delegate void Callback();
