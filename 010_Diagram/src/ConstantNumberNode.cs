/// <summary>
/// Function argument that evaluates to its stored number and ignores context and names; SetValue2
/// changes what later evaluations return.
/// </summary>
internal sealed class ConstantNumberNode : FunctionArgument
{
	protected double Value;

	public ConstantNumberNode(double j)
	{
		Value = j;
	}

	public override double __nfedd8bc6c2de5f4b6da2b6cd(EvalContext context, NamedItemRegistry names)
	{
		return Value;
	}

	public double Value2()
	{
		return Value;
	}

	public void SetValue2(double value)
	{
		Value = value;
	}
}
