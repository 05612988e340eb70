/// <summary>
/// A parameterless callback that returns nothing.
/// </summary>
internal delegate void SimpleCallback();
