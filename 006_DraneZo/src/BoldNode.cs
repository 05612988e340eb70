/// <summary>
/// Pops the divisor from the top, then the dividend, and pushes their floating-point remainder.
/// </summary>
internal sealed class BoldNode : ValueValidator2
{
	public override void Accept(OperandStack stack)
	{
		double divisor = (double)stack.Pop();
		double dividend = (double)stack.Pop();
		stack.Push((VariantValue)(dividend % divisor));
	}
}
