/// <summary>
/// Adapts an ArgumentDispatcher to the invoker base, which is constructed with -1 and -1. Invoke
/// wraps the arguments, turning null into an empty array, and calls CallOne with a leading 0.0.
/// </summary>
internal sealed class FunctionWrapper : ArgumentPaddingInvoker
{
	public ArgumentDispatcher Callee;

	public FunctionWrapper(ArgumentDispatcher A_0)
		: base(-1, -1)
	{
		Callee = A_0;
	}

	public override object Invoke(object[] A_0)
	{
		ArgumentDispatcher obj = Callee;
		double num = 0.0;
		DynamicArray<object> val = ((A_0 != null) ? new DynamicArray<object>(A_0) : new DynamicArray<object>(new object[0]));
		return obj.CallOne(num, val);
	}
}
