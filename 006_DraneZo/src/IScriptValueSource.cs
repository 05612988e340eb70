/// <summary>
/// Reports a script value's kind flags and returns the value as a script object.
/// </summary>
internal interface IScriptValueSource {
    ScriptValueKind GetValueKind();
    IScriptObject GetValue();
}
