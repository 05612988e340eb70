/// <summary>
/// Callback signature that takes a function name, a this-value and an argument array, and returns a
/// script value.
/// </summary>
internal delegate ScriptValue FunctionEvaluator(string name, ScriptValue thisValue, ScriptValue[] arguments);
