/*
 * Holds one numbering definition for a multilevel list and turns it into two serialization views.
 * Scalar settings are kept through get/set pairs, and levels are added to the list that GetLevels
 * returns. GetSheets gives the attribute side, which holds only the extension. GetRules gives the
 * child side in a fixed order, followed by one entry per level. Nothing is validated, so unset
 * values go out as null or as NullValue.
 */
using System;
using System.Collections.Generic;

internal sealed class AbstractNumbering : IStyleCatalog
{
    /// <summary>
    /// Stays null until SetLinkedStyle is called and is passed to GetRules as is, so it is emitted
    /// as the first child even when unset.
    /// </summary>
    private ValueHolder3 linkedStyle = null;

    // Possible values for multilayered list type
    internal enum WlistTypeValues
    {
        [System.ComponentModel.Description("singleLevel")]
        SingleLevel,
        [System.ComponentModel.Description("multilevel")]
        Multilevel,
        [System.ComponentModel.Description("hybridMultilevel")]
        HybridMultilevel,
        [System.ComponentModel.Description("null value")]
        NullValue
    }

    // Type of underlying list
    private WlistTypeValues m_type = WlistTypeValues.NullValue;
    private ValueHolder3 outlineDefinition = null;
    private String name;
    private String styleId = null;
    private String uniqueId = null;

    /// <summary>
    /// Created once and never replaced, and there is no setter. Callers add levels by mutating the
    /// list returned from GetLevels, and GetRules emits them in that list order.
    /// </summary>
    private List<ListLevel> levels = new List<ListLevel>();

    private ExtensionList extension = null;

    public ValueHolder3 GetLinkedStyle()
    {
        return linkedStyle;
    }

    public void SetLinkedStyle(ValueHolder3 value)
    {
        linkedStyle = value;
    }

    public WlistTypeValues GetListType()
    {
        return m_type;
    }

    public void SetListType(WlistTypeValues value)
    {
        m_type = value;
    }

    public ValueHolder3 GetOutlineDefinition()
    {
        return outlineDefinition;
    }

    public void SetOutlineDefinition(ValueHolder3 value)
    {
        outlineDefinition = value;
    }

    // Name of the list
    public String GetName()
    {
        return name;
    }

    public void SetName(String value)
    {
        name = value;
    }

    // Style ID of the current list
    public String GetStyleId()
    {
        return styleId;
    }

    public void SetStyleId(String value)
    {
        styleId = value;
    }

    public String GetUniqueId()
    {
        return uniqueId;
    }

    public void SetUniqueId(String value)
    {
        uniqueId = value;
    }

    public List<ListLevel> GetLevels()
    {
        return levels;
    }

    public ExtensionList GetExtension()
    {
        return extension;
    }

    public void SetExtension(ExtensionList value)
    {
        extension = value;
    }

    // Attributes to serialize
    public NameValuePair2[] GetSheets()
    {
        // The array always has exactly one pair, and the extension is passed even when it is null.
        return new NameValuePair2[]
        {
            new NameValuePair2(StringTable5.Lookup(-844727771),        extension)
        };
    }

    // Subitems to serialize
    public ChildNode2[] GetRules()
    {
        // The six fixed children always come first and in this order, whatever their values. An
        // empty level list therefore yields six children, and three levels yield nine.
        List<ChildNode2> children = new List<ChildNode2>();
        children.Add(new ChildNode2(StringTable5.Lookup(-844727755), linkedStyle));
        // The enum is passed through NameValuePair2.fbvs instead of being stored directly like the
        // other children.
        children.Add(new ChildNode2(StringTable5.Lookup(-844727750), NameValuePair2.fbvs(m_type)));
        children.Add(new ChildNode2(StringTable5.Lookup(-844728325), outlineDefinition));
        children.Add(new ChildNode2(StringTable5.Lookup(-844749392), name));
        children.Add(new ChildNode2(StringTable5.Lookup(-844728448),  styleId));
        children.Add(new ChildNode2(StringTable5.Lookup(-844727616), uniqueId));
        foreach (ListLevel level in levels)
        {
            children.Add(new ChildNode2(StringTable5.Lookup(-844728403), level));
        }
        return children.ToArray();
    }
}
