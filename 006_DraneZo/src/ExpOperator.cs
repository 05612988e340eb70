/// <summary>
/// Pops one operand, computes e raised to it as a double, and pushes the result.
/// </summary>
internal sealed class ExpOperator : ValueValidator2
{
	public override void Accept(OperandStack stack)
	{
		stack.Push((VariantValue)global::System.Math.Exp((double)stack.Pop()));
	}
}
