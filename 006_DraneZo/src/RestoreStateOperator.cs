/*
 * Operator that, when its ThrowUnsupported entry point runs, restores the saved state on the
 * evaluation stack and returns true.
 */
using System;

[Serializable]
internal sealed class RestoreStateOperator : ItemCollection6
{
    public override string GetOperatorName()
    {
        return StringTable5.Lookup(-844233999);
    }

    public override bool ThrowUnsupported(EvalStack stack)
    {
        stack.RestoreState();
        return true;
    }
}
