/// <summary>
/// Callable contract that runs through Invoke or through Apply's fixed typed parameters.
/// </summary>
internal interface ICallable
{
    object Invoke(IScriptContext context, object[] arguments);

    object Apply(ICallable target, float x, int count, float y, string name, string style, string text, float scale, bool flag);
}
