/*
 * Pops an angle in degrees, converts it to radians and pushes its cosine.
 */
using System;

internal sealed class CosOperation : ValidatedArgumentBase
{
    public override void Execute(OperandStack resources)
    {
        resources.Push((StackValue)Math.Cos((double)resources.Pop() / 57.29577951308232));
    }
}
