/// <summary>
/// Maps an array of script values to one script value.
/// </summary>
internal delegate ScriptValue TransformHandler(ScriptValue[] e);
