/// <summary>
/// Invokes a ugs function with an argument array, or applies a call through another invoker with
/// fixed typed arguments.
/// </summary>
internal interface IFunctionInvoker
{
	object Invoke(ugs function, object[] arguments);

	object Apply(IFunctionInvoker target, float x, int count, float y, string name, string format, string text, float scale, bool enabled);
}
