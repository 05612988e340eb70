/// <summary>
/// Parameterless callback with no return value, run only for its side effects.
/// </summary>
internal delegate void ActionCallback();
