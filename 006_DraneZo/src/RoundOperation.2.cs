/*
 * Replaces the stack top with its value rounded to even at halves (2.5 gives 2).
 */
using System;

internal sealed class RoundOperation : ValueValidator2
{
    public override void Accept(OperandStack stack)
    {
        stack.Push((VariantValue)System.Math.Round((double)stack.Pop()));
    }
}
