/// <summary>
/// Callback taking a name, a woe target and woe arguments, returning a woe.
/// </summary>
internal delegate woe Handler2(string name, woe target, woe[] arguments);
