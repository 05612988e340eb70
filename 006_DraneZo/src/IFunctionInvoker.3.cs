/// <summary>
/// Invokes with a context and an argument array, or applies another invoker over a start, a count
/// and a step.
/// </summary>
internal interface IFunctionInvoker {
    object Invoke(FunctionContext context, object[] arguments);
    object Apply(IFunctionInvoker invoker, float start, int count, float step, string name, string format, string culture, float scale, bool flag);
}
