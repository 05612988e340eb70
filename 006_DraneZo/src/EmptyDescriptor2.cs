/*
 * Supplies glyph tables with no property entries. GetTablesB wraps each stored entry, in list
 * order, in a ConfigNode2 under one fixed name, and returns an empty array while the list is
 * empty, as it is at the start.
 */
using System.Collections.Generic;

internal sealed class EmptyDescriptor2 : IGlyphTables {
    private List<ExtendedPropertySet> entries = new List<ExtendedPropertySet>();

    public PropertyEntry2[] GetTablesA() {
        return new PropertyEntry2[0];
    }

    public ConfigNode2[] GetTablesB() {
        ExtendedPropertySet current = null;
        List<ConfigNode2> nodes = new List<ConfigNode2>();
        foreach (var entry in entries) {
            current = entry;
            nodes.Add(
                new ConfigNode2(StringDecoder2.GetString(1580719891), (IGlyphTables)current));
        }

        return nodes.ToArray();
    }
}
