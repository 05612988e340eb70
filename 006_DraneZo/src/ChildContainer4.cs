/*
 * Holds the children of one record (a leading named text value, many flags and several typed
 * sub-objects) and exposes them through IGlyphTables as a table of named config nodes. Only some
 * children have accessors; the rest are read only when GetTablesB lists them. The constructor flag
 * decides whether the leading child appears in that table. TryGetChildByKind searches the child10
 * array for a line style by cap style.
 */
using System.Collections.Generic;

internal sealed class ChildContainer4 : IGlyphTables
{
    /// <summary>
    /// Fixed at construction. When true, GetTablesB leaves out the leading node, while the leading
    /// child can still be read and set through its accessors.
    /// </summary>
    private bool omitLeading;
    private NamedTextValue leadingChild;
    private BooleanFlag2 child1;
    private BooleanFlag2 child2;
    private BooleanFlag2 child3;
    private ComponentDescriptor child4;
    private BooleanFlag2 child5;
    private SlotSet child6;
    private BooleanFlag2 child7;
    private ResourceEntries child8;
    private BindingHolder child9;
    /// <summary>
    /// May be null; TryGetChildByKind and GetTablesB both treat null as having no styles.
    /// </summary>
    private LineStyle6[] child10;
    private BooleanFlag2 child11;
    private BooleanFlag2 child12;
    private BooleanFlag2 child13;
    private BooleanFlag2 child14;
    private BooleanFlag2 child15;
    private BooleanFlag2 child16;
    private BooleanFlag2 child17;
    private BooleanFlag2 child18;
    private BooleanFlag2 child19;
    private BooleanFlag2 child20;
    private ReportSettings child21;
    private FormFieldSet child22;
    private BooleanFlag2 child23;
    private BooleanFlag2 child24;
    private ColorSpaceInfo child25;
    private ContentSourceProvider child26;
    private DefaultOptions2 child27;
    private CounterHolder child28;
    private CounterHolder child29;
    private DocumentStyle child30;
    private FilterSource child31;
    private CounterHolder child32;

    internal ChildContainer4(bool omitLeading)
    {
        this.omitLeading = omitLeading;
    }

    internal SlotSet GetChild6()
    {
        return child6;
    }

    internal void SetChild6(SlotSet value)
    {
        child6 = value;
    }

    internal LineStyle6[] GetChild10()
    {
        return child10;
    }

    internal void SetChild10(LineStyle6[] value)
    {
        child10 = value;
    }

    internal FormFieldSet GetChild22()
    {
        return child22;
    }

    internal void SetChild22(FormFieldSet value)
    {
        child22 = value;
    }

    internal DocumentStyle GetChild30()
    {
        return child30;
    }

    internal void SetChild30(DocumentStyle value)
    {
        child30 = value;
    }

    internal FilterSource GetChild31()
    {
        return child31;
    }

    internal void SetChild31(FilterSource value)
    {
        child31 = value;
    }

    internal NamedTextValue GetLeadingChild()
    {
        return leadingChild;
    }

    internal void SetLeadingChild(NamedTextValue value)
    {
        leadingChild = value;
    }

    internal ComponentDescriptor GetChild4()
    {
        return child4;
    }

    internal ReportSettings GetChild21()
    {
        return child21;
    }

    /// <summary>
    /// Linear scan that returns the first style whose cap style equals kind. result stays null and
    /// false is returned when the array is null or holds no match.
    /// </summary>
    internal bool TryGetChildByKind(LineStyle6.CapStyle kind, out LineStyle6 result)
    {
        result = null;
        if (child10 == null)
        {
            return false;
        }

        foreach (LineStyle6 style in child10)
        {
            if (style.GetCapStyle() == kind)
            {
                result = style;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Always returns an empty array; this container contributes only the nodes from GetTablesB.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[0];
    }

    /// <summary>
    /// Node order follows the sequence of adds below. The leading node depends on omitLeading and
    /// the child10 node on child10 being non-null, so the array holds 30 to 32 nodes. Every other
    /// child is added even when its field is null.
    /// </summary>
    public ConfigNode2[] GetTablesB()
    {
        List<ConfigNode2> nodes = new List<ConfigNode2>();
        if (!omitLeading)
        {
            nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672379), leadingChild));
        }

        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672853), child1));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672874), child2));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672890), child3));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672768), child4));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672790), child5));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672803), child6));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672822), child7));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672985), child8));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672978), child9));
        if (child10 != null)
        {
            // Only the array is wrapped, here in an ItemScope; the other children are passed to
            // ConfigNode2 as they are.
            ItemScope scope = new ItemScope(child10);
            nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672996), scope));
        }

        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580673017), child11));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672899), child12));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672913), child13));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672934), child14));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672946), child15));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672607), child16));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672617), child17));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580718255), child18));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672635), child19));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672518), child20));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672529), child21));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672551), child22));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672569), child23));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672705), child24));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672304), child25));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672751), child26));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672763), child27));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672647), child28));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672662), child29));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672477), child30));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580716417), child31));

        return nodes.ToArray();
    }
}
