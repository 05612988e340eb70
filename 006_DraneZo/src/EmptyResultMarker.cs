/*
 * Registry action whose only behavior is returning a string-table display name.
 */
using System;

[Serializable]
internal sealed class EmptyResultMarker : ActionRegistry2
{
    public override string GetDisplayName() => StringTable5.Lookup(-845030916);
}
