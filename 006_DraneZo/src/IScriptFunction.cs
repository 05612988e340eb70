/// <summary>
/// Invoked with a context and an argument array; Evaluate takes a callback plus a numeric range,
/// format strings, a scale and a strict flag.
/// </summary>
internal interface IScriptFunction
{
    object Invoke(ScriptContext context, object[] arguments);
    object Evaluate(IScriptFunction callback, float start, int count, float step, string format, string prefix, string suffix, float scale, bool strict);
}
