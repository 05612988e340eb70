/*
 * A filter whose Execute ignores the stack and always returns true, labelled by a looked-up
 * string.
 */
using System;
using System.Linq;

[System.Serializable]
internal sealed class UnrestrictedFilter : ActionRegistry
{
    public override string Label()
    {
        return StringTable5.Lookup(-844232637);
    }
    
    public override bool Execute(EvalStack stack)
    {
        return true;
    }
}
