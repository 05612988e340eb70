/*
 * Replaces the stack's top operand with its square root; a negative operand gives NaN.
 */
using System;

internal sealed class SquareRootOperation : ValueValidator2
{
	public override void Accept(OperandStack stack)
	{
		stack.Push((VariantValue)Math.Sqrt((double)stack.Pop()));
	}
}
