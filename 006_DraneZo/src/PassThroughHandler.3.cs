/*
 * Runs a single call on an object obtained from the evaluation state and always returns true.
 */
using System;

[Serializable]
internal sealed class PassThroughHandler : ActionRegistry
{
    public override string GetName()
    {
        return "pop_up_the_branches_when_matching";
    }

    public override bool Execute(EvalStack state)
    {
        state.__n9ceaa4ac80af10b144b7e2f3().__naa66d0e021fe24cb9fb26b75();
        return true;
    }
}
