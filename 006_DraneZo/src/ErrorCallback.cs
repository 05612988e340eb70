/// <summary>
/// Parameterless delegate that returns nothing, so invoking it passes no error details to the
/// handler.
/// </summary>
internal delegate void ErrorCallback();
