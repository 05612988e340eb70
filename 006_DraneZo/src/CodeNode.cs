/*
 * Replaces the top stack operand with its floor, computed as a double.
 */
using System;

sealed class CodeNode : ValueValidator2
{
    public override void Accept(OperandStack stack)
    {
        stack.Push((VariantValue)Math.Floor((double)stack.Pop()));
    }
}
