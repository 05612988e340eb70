/*
 * Pops the top value as a double and pushes its ceiling back.
 */
using System;

internal sealed class CeilingOperation : ValueValidator2
{
	public override void Accept(OperandStack stack)
	{
		stack.Push((VariantValue)Math.Ceiling((double)stack.Pop()));
	}
}
