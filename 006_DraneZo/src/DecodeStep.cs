/*
 * Declares a serializable action whose only behavior is returning its table-looked-up name.
 */
using System;

[Serializable]
internal sealed class DecodeStep : ActionRegistry2
{
    public override string GetName()
    {
        return StringTable5.Lookup(-845025422);
    }
}
