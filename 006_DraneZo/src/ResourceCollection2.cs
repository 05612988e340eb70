/*
 * Gathers resources from a document session. Initialize builds one style per header-table record
 * and a configuration node from the table header. BuildLinkEntries then lists the first resource,
 * the second resource and every style under labelled descriptors. The first resource is set only
 * through its setter. Initialize appends to the style list, so a second call adds the styles again
 * while replacing the configuration node.
 */
using System.Collections.Generic;

internal sealed class ResourceCollection2 : IResources
{
    private CounterValue2 firstResource;

    private ConfigurationNode secondResource;

    List<StyleDefinition> items = new List<StyleDefinition>();

    public ResourceCollection2()
    {
    }

    public CounterValue2 GetFirstResource()
    {
        return firstResource;
    }

    public void SetFirstResource(CounterValue2 value)
    {
        firstResource = value;
    }

    public ConfigurationNode GetSecondResource()
    {
        return secondResource;
    }

    public void SetSecondResource(ConfigurationNode value)
    {
        secondResource = value;
    }

    /// <summary>
    /// Returns a new array, so callers cannot add to the internal list through it.
    /// </summary>
    public StyleDefinition[] GetItems()
    {
        return items.ToArray();
    }

    public void Initialize(DocumentSession session)
    {
        RecordTable3 table = session.GetHeaderPart();

        foreach (BinaryRecord7 record in table.GetItems())
        {
            // Records that report enabled are skipped; only the others become styles.
            if (record.GetEnabled())
                continue;
            StyleDefinition style = new StyleDefinition();
            style.Populate(session, table, record);
            items.Add(style);
        }

        secondResource = new ConfigurationNode();
        secondResource.SetSecondSource(new CounterValue2((int)table.GetHeader().csdr().gusv().gtba()));

        // One named flag is added per entry of the header list. Its name comes from the position
        // i, so reordering that list renames the entries.
        for (int i = 0; i < table.GetHeader().csdr().gust().bdxj().Count; i++)
        {
            NamedReference4 reference = new NamedReference4();
            reference.SetName(StyleDefinition.NameFromId(i));
            reference.SetSource(new BoolFlagValue(table.GetHeader().csdr().gust().bdxj()[i].bfiw()));
            secondResource.GetItems().Add(reference);
        }
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        List<ItemDescriptor4> retValue = new List<ItemDescriptor4>();
        // The casts require both fields to implement IResources or be null. A null field passes
        // through as null; any other type throws InvalidCastException.
        retValue.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663063), (IResources)firstResource));
        retValue.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663094), (IResources)secondResource));
        foreach (StyleDefinition item in items)
        {
            retValue.Add(new ItemDescriptor4(StringDecoder2.GetString(1580698838), (IResources)item));
        }
        return retValue.ToArray();
    }

    public ItemDescriptor2[] BuildEntries()
    {
        // No plain entries are produced; the result is always an empty array.
        return new ItemDescriptor2[0];
    }
}
