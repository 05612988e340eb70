/// <summary>
/// Script function whose Invoke takes a context and arguments, while Apply takes another function
/// plus numeric and formatting parameters.
/// </summary>
internal interface IScriptFunction
{
    object Invoke(bfj context, object[] arguments);
    object Apply(IScriptFunction function, float start, int count, float step, string name, string format, string locale, float scale, bool strict);
}
