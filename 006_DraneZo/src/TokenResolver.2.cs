/// <summary>
/// Resolves a named token against a target and argument values.
/// </summary>
internal delegate BoundValue TokenResolver(string name, BoundValue target, BoundValue[] arguments);
