/// <summary>
/// Parameterless delegate with no return value, for notifications that carry no data.
/// </summary>
internal delegate void Callback();
