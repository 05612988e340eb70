/// <summary>
/// Invokes a ScriptCall with arguments, and computes a result from another handler plus mixed
/// scalars.
/// </summary>
internal interface IExpressionHandler
{
    object Invoke(ScriptCall call, object[] arguments);
    object Compute(IExpressionHandler handler, float value1, int count, float value2, string text1, string text2, string text3, float value3, bool flag);
}
