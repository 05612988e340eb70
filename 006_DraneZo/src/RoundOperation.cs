/*
 * Pops a stack value, rounds it as a double and pushes the result.
 */
using System;

internal sealed class RoundOperation : ValidatedArgumentBase
{
    public override void Execute(OperandStack args)
    {
        args.Push((StackValue)Math.Round((double)args.Pop()));
    }
}
