/*
 * Registry node whose Matches accepts any evaluation stack; its name comes from the string table.
 */
using System;

[Serializable]
internal sealed class EndMarker : NodeRegistry
{
    public override string GetDisplayName() => StringTable5.Lookup(-845025344);

    public override bool Matches(EvalStack node) => true;
}
