/*
 * A rule that always matches: it calls SeekMarker on the stack and returns true whatever the stack
 * holds.
 */
using System;

[Serializable]
internal sealed class TruthRule : NodeRegistry
{
    public override string GetLabel()
    {
        return StringTable5.Lookup(-845041587);
    }

    public override bool Matches(EvalStack package)
    {
        package.SeekMarker();
        return true;
    }
}
