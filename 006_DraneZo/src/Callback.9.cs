/// <summary>
/// Parameterless delegate with no return value, for code that only needs to be invoked.
/// </summary>
internal delegate void Callback();
