/// <summary>
/// Invokes an svu target with an argument array. A second method takes another invoker plus a fixed
/// set of typed arguments.
/// </summary>
internal interface IInvoker
{
  object Invoke(svu target, object[] arguments);
  object InvokeWithArgs(IInvoker invoker, float x, int count, float y, string name, string text, string format, float scale, bool flag);
}
