/*
 * Serializable ShadingImage subclass that only supplies its name from the string table.
 */
using System;

[Serializable]
internal sealed class NamedFilterComponent : ShadingImage
{
    public override string GetName() => StringTable5.Lookup(-845031598);
}
