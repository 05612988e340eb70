/*
 * A condition whose Set check returns true for every execution context, so it matches
 * unconditionally.
 */
using System;

[Serializable]
internal sealed class AlwaysMatchRule : ConditionBase
{
    public override string GetMatchName()
    {
        return StringTable2.GetString(734729977);
    }

    public override bool Set(ExecutionContext invoker)
    {
        return true;
    }
}
