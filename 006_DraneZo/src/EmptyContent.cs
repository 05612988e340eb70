/*
 * Implements IGlyphTables for a node with no attribute entries and one child template, which pairs
 * a decoded name with the single DeferredElement that GetStore also returns.
 */
using System.Collections.Generic;

internal sealed class EmptyContent : IGlyphTables
{
    private DeferredElement _store = new DeferredElement();

    public EmptyContent()
    {
    }

    internal DeferredElement GetStore()
    {
        return _store;
    }

    #region IGlyphTables Members

    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[0];
    }

    public ConfigNode2[] GetTablesB()
    {
        var templates = new List<ConfigNode2>();
        templates.Add(new ConfigNode2(StringDecoder2.GetString(1580716514), _store));
        return templates.ToArray();
    }

    #endregion

}
