/// <summary>
/// Defines a callback with no arguments and no return value.
/// </summary>
internal delegate void IActionDelegate();
