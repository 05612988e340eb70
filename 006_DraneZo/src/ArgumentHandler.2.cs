/// <summary>
/// Delegate that takes a name, a target ArrayItem and an array of ArrayItem arguments, and returns
/// an ArrayItem.
/// </summary>
internal delegate ArrayItem ArgumentHandler(string name, ArrayItem target, ArrayItem[] arguments);
