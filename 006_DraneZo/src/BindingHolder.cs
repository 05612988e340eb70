/*
 * Holds a binding kind and two colors and exposes them as a property table through IGlyphTables.
 * The constructor sets the kind to a fixed code, and the colors are read and replaced through
 * plain getters and setters.
 */
using System.Collections.Generic;

internal sealed partial class BindingHolder : IGlyphTables
{
    private RgbColor2 primary;

    private RgbColor2 secondary;

    private BindingKind kind;

    internal BindingHolder()
    {
        kind = (BindingKind)38;
    }

    internal RgbColor2 GetPrimary()
    {
        return primary;
    }

    internal void SetPrimary(RgbColor2 color)
    {
        primary = color;
    }

    internal RgbColor2 GetSecondary()
    {
        return secondary;
    }

    internal void SetSecondary(RgbColor2 color)
    {
        secondary = color;
    }

    public PropertyEntry2[] GetTablesA()
    {
        List<PropertyEntry2> list = new List<PropertyEntry2>();
        // The entries come in a fixed order: the kind's name first, then the primary and secondary
        // colors cast to INameProvider as the entry values.
        list.Add(new PropertyEntry2(StringDecoder2.DecodeString(1580719538), CodeMap.ToName(kind)));
        list.Add(new PropertyEntry2(StringDecoder2.DecodeString(1580696711), (INameProvider)primary));
        list.Add(new PropertyEntry2(StringDecoder2.DecodeString(1580674877), (INameProvider)secondary));
        return list.ToArray();
    }

    public ConfigNode2[] GetTablesB()
    {
        // This holder has no child nodes, so it returns an empty array.
        return new ConfigNode2[0];
    }
}
