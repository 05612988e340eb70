/// <summary>
/// Invokes a cqi target with arguments, or executes with another invoker and a mixed set of
/// parameters.
/// </summary>
internal interface IInvoker
{
    object Invoke(cqi target, object[] arguments);
    object Execute(IInvoker invoker, float x, int count, float y, string name, string format, string text, float size, bool flag);
}
