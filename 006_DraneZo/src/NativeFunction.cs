/// <summary>
/// Delegate called with a name, a this value and argument values, returning an ObjectValue.
/// </summary>
internal delegate ObjectValue NativeFunction(string name, ObjectValue thisValue, ObjectValue[] arguments);
