/// <summary>
/// Invokes with an object argument array, or invokes another IScriptInvoker with nine fixed, typed
/// arguments.
/// </summary>
internal interface IScriptInvoker
{
    object Invoke(tb p0, object[] p1);
    object InvokeWithArguments(IScriptInvoker p0, float p1, int p2, float p3, string p4, string p5, string p6, float p7, bool p8);
}
