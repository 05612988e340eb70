/*
 * Holds two single targets and a list of child bindings, and exposes them as two tables.
 * GetTablesA returns the targets as PropertyEntry2 items, and GetTablesB returns one ConfigNode2
 * per child.
 */
using System.Collections.Generic;

internal sealed class NodeReferences : IGlyphTables
{
    // Fields
    private BooleanFlag2 primaryTarget;
    private CounterHolder secondaryTarget;
    /// <summary>
    /// Created empty with the instance. GetChildNodes returns this live list, so callers add
    /// children by changing it directly.
    /// </summary>
    private List<NamedBinding3> childNodes = new List<NamedBinding3>();

    // Methods
    internal List<NamedBinding3> GetChildNodes()
    {
        return this.childNodes;
    }

    internal BooleanFlag2 GetPrimaryTarget()
    {
        return this.primaryTarget;
    }

    internal void SetPrimaryTarget(BooleanFlag2 value)
    {
        this.primaryTarget = value;
    }

    internal CounterHolder GetSecondaryTarget()
    {
        return this.secondaryTarget;
    }

    internal void SetSecondaryTarget(CounterHolder value)
    {
        this.secondaryTarget = value;
    }

    public PropertyEntry2[] GetTablesA()
    {
        List<PropertyEntry2> list = new List<PropertyEntry2>();
        // Both entries are added even when a target is null. The cast lets null through but throws
        // if a stored object does not implement INameProvider.
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580718240), (INameProvider)this.primaryTarget));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580718927), (INameProvider)this.secondaryTarget));
        return list.ToArray();
    }

    public ConfigNode2[] GetTablesB()
    {
        List<ConfigNode2> list = new List<ConfigNode2>();
        foreach (NamedBinding3 current in this.GetChildNodes())
        {
            // Every child is listed under the same decoded name, in list order. An empty list
            // yields an empty array.
            list.Add(new ConfigNode2(StringDecoder2.GetString(1580718915), (IGlyphTables)current));
        }

        return list.ToArray();
    }
}
