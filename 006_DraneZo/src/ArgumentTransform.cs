/// <summary>
/// Takes a name, a target and an argument array, and returns one script value in their place.
/// </summary>
internal delegate ScriptValue ArgumentTransform(string name, ScriptValue target, ScriptValue[] arguments);
