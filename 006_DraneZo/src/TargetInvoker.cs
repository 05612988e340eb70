/// <summary>
/// Function wrapper that passes its arguments, or an empty list when they are null, to the target's
/// Evaluate with 0.0 as the first argument.
/// </summary>
internal sealed class TargetInvoker : FunctionBase
{
	public ComparerBase Target;

	public TargetInvoker(ComparerBase target)
		: base(-1, -1)
	{
		Target = target;
	}

	public override object InvokeTarget(object[] args)
	{
		ElementList3<object> list;
		if (args == null)
		{
			list = new ElementList3<object>(new object[0]);
		}
		else
		{
			list = new ElementList3<object>(args);
		}
		return Target.Evaluate(0.0, list);
	}
}
