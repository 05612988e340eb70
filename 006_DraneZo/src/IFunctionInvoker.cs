/// <summary>
/// Invokes with an abcc and an object array, and composes with another invoker plus eight further
/// values.
/// </summary>
internal interface IFunctionInvoker
{
    object Invoke(abcc p0, object[] p1);

    object Compose(IFunctionInvoker p0, float p1, int p2, float p3, string p4, string p5, string p6, float p7, bool p8);
}
