/// <summary>
/// Callback with no parameters and no return value.
/// </summary>
internal delegate void ActionCallback();
