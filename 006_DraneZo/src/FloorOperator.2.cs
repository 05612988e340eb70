/*
 * Replaces the top stack value with its floor, rounding toward negative infinity.
 */
using System;

internal sealed class FloorOperator : OperatorBase2
{
    public override void Execute(ReversedStack stack)
    {
        stack.Push((Node)Math.Floor((double)stack.Pop()));
    }
}
