/*
 * Holds the settings of one numbering definition through plain getters and setters: a properties
 * object, a level type, linked and own numbering values, three indent values and a list of level
 * overrides. BuildEntries and BuildLinkEntries flatten these settings into descriptor arrays keyed
 * by decoded names. The second method emits a fixed sequence of six entries followed by one entry
 * per override.
 */
using System.Collections.Generic;
using System.ComponentModel;

internal sealed class NumberingDefinition : IResources
{
    private CounterValue2 properties;
    private UintValue linkedNumbering;
    private NumberingDefinition.MultiLevelType levelType;
    private UintValue numbering;
    private NamedStringValue2 firstLevelIndent;
    private NamedStringValue2 secondLevelIndent;
    private NamedStringValue2 thirdLevelIndent;
    /// <summary>
    /// Initialised here and returned as the live list by GetOverrides, so callers add overrides to
    /// it directly and it is never null.
    /// </summary>
    private List<ListLevelProperties> overrides = new List<ListLevelProperties>();
    public NumberingDefinition()
    {
    }
    public CounterValue2 GetProperties()
    {
        return properties;
    }
    public void SetProperties(CounterValue2 value)
    {
        properties = value;
    }
    public NumberingDefinition.MultiLevelType GetLevelType()
    {
        return levelType;
    }
    public void SetLevelType(NumberingDefinition.MultiLevelType value)
    {
        levelType = value;
    }
    public UintValue GetNumbering()
    {
        return numbering;
    }
    public void SetNumbering(UintValue value)
    {
        numbering = value;
    }
    public NamedStringValue2 GetFirstLevelIndent()
    {
        return firstLevelIndent;
    }
    public void SetFirstLevelIndent(NamedStringValue2 value)
    {
        firstLevelIndent = value;
    }
    public NamedStringValue2 GetSecondLevelIndent()
    {
        return secondLevelIndent;
    }
    public void SetSecondLevelIndent(NamedStringValue2 value)
    {
        secondLevelIndent = value;
    }
    public NamedStringValue2 GetThirdLevelIndent()
    {
        return thirdLevelIndent;
    }
    public void SetThirdLevelIndent(NamedStringValue2 value)
    {
        thirdLevelIndent = value;
    }
    public UintValue GetLinkedNumbering()
    {
        return linkedNumbering;
    }
    public void SetLinkedNumbering(UintValue value)
    {
        linkedNumbering = value;
    }
    public List<ListLevelProperties> GetOverrides()
    {
        return overrides;
    }
    public ItemDescriptor2[] BuildEntries()
    {
        List<ItemDescriptor2> entries = new List<ItemDescriptor2>();
        // The explicit cast requires properties to implement IIdentified2 at runtime; a null value
        // passes through as null.
        entries.Add(new ItemDescriptor2(StringDecoder2.GetString(1580717804), (IIdentified2)properties));
        return entries.ToArray();
    }
    public ItemDescriptor4[] BuildLinkEntries()
    {
        List<ItemDescriptor4> entries = new List<ItemDescriptor4>();
        // The entry order is fixed: linked numbering, level type, numbering, then the three
        // indents from first to third. A null field yields an entry with a null value, because
        // casting null never throws.
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580717816), (IResources)linkedNumbering));
        // The level type goes through GetDescriptionText rather than being passed as an enum
        // value.
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580717709), ItemDescriptor2.GetDescriptionText<NumberingDefinition.MultiLevelType>(levelType)));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580717720), (IResources)numbering));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580696750), (IResources)firstLevelIndent));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580717741), (IResources)secondLevelIndent));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580717757), (IResources)thirdLevelIndent));
        // Overrides follow in list order, all under the same decoded name, so an empty list adds
        // nothing.
        foreach (ListLevelProperties levelOverride in overrides)
        {
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580716366), (IResources)levelOverride));
        }
        return entries.ToArray();
    }
    /// <summary>
    /// Each Description is a lower-camel spelling that differs from the member name, for example
    /// SingleLevel is described as "singleLevel".
    /// </summary>
    internal enum MultiLevelType : int
    {
        [Description("singleLevel")]
        SingleLevel = 0,
        [Description("multilevel")]
        Multilevel = 1,
        [Description("hybridMultilevel")]
        HybridMultilevel = 2
    }
}
