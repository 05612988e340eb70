/// <summary>
/// Callback shape with no arguments and no result.
/// </summary>
internal delegate void SimpleCallback();
