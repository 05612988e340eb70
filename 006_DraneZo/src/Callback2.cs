/// <summary>
/// Parameterless callback that returns nothing.
/// </summary>
internal delegate void Callback2();
