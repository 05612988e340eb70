/*
 * Holds a list of CharacterMap2 entries and a RangeTable4 kind, and exposes the entry count and a
 * copy of the entries.
 */
using System.Collections.Generic;

internal sealed class EntryCollection3 : SizedElementBase
{
    private List<CharacterMap2> entries;
    private RangeTable4 kind;
    internal RangeTable4 GetKind()
    {
        return kind;
    }
    private void SetKind(RangeTable4 value)
    {
        kind = value;
    }
    internal int GetCount()
    {
        return entries.Count;
    }
    /// <summary>
    /// ToArray builds a new array, so changes a caller makes to it leave the list untouched.
    /// </summary>
    internal CharacterMap2[] GetEntries()
    {
        return entries.ToArray();
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetKindName()
    {
        return StringDecoder2.GetString(1580480241);
    }
}
