/// <summary>
/// Invokes a target with arguments, or invokes another invoker with a full font description.
/// </summary>
internal interface IScriptInvoker {
object Invoke(udy target, object[] arguments);
object InvokeWithStyle(IScriptInvoker invoker, float size, int style, float spacing, string family, string weight, string variant, float lineHeight, bool italic);
}
