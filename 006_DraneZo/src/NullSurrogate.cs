/*
 * Operator whose execution pushes the stack's default timestamp and always returns true.
 */
using System;

[Serializable]
internal sealed class NullSurrogate : ActionRegistry3
{
    public override string GetName()
    {
        return StringTable5.Lookup(-845028981);
    }

    public override bool Execute(EvalStack stack)
    {
        stack.PushDefaultTimestamp();
        return true;
    }
}
