using System;

internal sealed class AbsoluteValueOperator : ValidatedArgumentBase
{
    public override void Execute(OperandStack stack)
    {
        // Pops one operand and pushes its absolute value, computed as a double.
        stack.Push((StackValue)Math.Abs((double)stack.Pop()));
    }
}
