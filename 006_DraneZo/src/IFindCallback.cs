/// <summary>
/// Delegate mapping an array of script values to one script value.
/// </summary>
internal delegate ScriptValue ItemMapper(ScriptValue[] args);
