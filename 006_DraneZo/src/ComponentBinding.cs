/*
 * Holds three values behind plain getters and setters and exposes them through IGlyphTables as
 * name/value entries. GetTablesA pairs fallbackValue with one decoded name, and GetTablesB pairs
 * primaryValue and typeInfo with two others, in that order.
 */
using System.Collections.Generic;

internal sealed class ComponentBinding : IGlyphTables
{
    private CounterHolder primaryValue;
    internal CounterHolder GetPrimaryValue()
    {
        return this.primaryValue;
    }
    internal void SetPrimaryValue(CounterHolder val)
    {
        this.primaryValue = val;
    }

    private ResourceGroup typeInfo;
    internal ResourceGroup GetTypeInfo()
    {
        return this.typeInfo;
    }
    internal void SetTypeInfo(ResourceGroup val)
    {
        this.typeInfo = val;
    }

    private CounterHolder fallbackValue;
    internal CounterHolder GetFallbackValue()
    {
        return this.fallbackValue;
    }
    internal void SetFallbackValue(CounterHolder val)
    {
        this.fallbackValue = val;
    }
    /// <summary>
    /// Builds a new one-element array on each call, so it holds the field's value at that moment,
    /// null included.
    /// </summary>
    public PropertyEntry2[] GetTablesA() => new PropertyEntry2[] { new PropertyEntry2(StringDecoder2.GetString(1580718878), this.fallbackValue) };
    public ConfigNode2[] GetTablesB()
    {
        var list = new List<ConfigNode2>();
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580718867), this.primaryValue));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580718884), this.typeInfo));
        return list.ToArray();
    }
}
