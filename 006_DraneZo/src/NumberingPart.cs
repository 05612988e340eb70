/*
 * Builds numbering definitions and numbering instances from a document session, then exposes them
 * as link entries. PopulateFromNumbering fills abstractNums from each section record of the
 * numbering table and numInstances from each settings header, linking each instance to a
 * definition by matching version ids. BuildLinkEntries then lists the two references, every
 * definition and every instance, in that order. The two CounterValue2 references are only assigned
 * through their setters.
 */
using System.Collections.Generic;

internal sealed class NumberingPart : IResources
{
    private CounterValue2 primaryRef;

    /// <summary>
    /// Filled only by PopulateFromNumbering and never cleared, so a second call appends duplicate
    /// definitions.
    /// </summary>
    private List<NumberingDefinition2> abstractNums = new List<NumberingDefinition2>();

    private List<ChainedHandler> numInstances = new List<ChainedHandler>();

    private CounterValue2 secondaryRef;

    public CounterValue2 GetPrimaryRef()
    {
        return primaryRef;
    }

    public void SetPrimaryRef(CounterValue2 value)
    {
        primaryRef = value;
    }

    public List<NumberingDefinition2> GetAbstractNums()
    {
        return abstractNums;
    }

    public List<ChainedHandler> GetNumInstances()
    {
        return numInstances;
    }

    public void SetNumInstances(List<ChainedHandler> value)
    {
        numInstances = value;
    }

    public CounterValue2 GetSecondaryRef()
    {
        return secondaryRef;
    }

    public void SetSecondaryRef(CounterValue2 value)
    {
        secondaryRef = value;
    }

    public void PopulateFromNumbering(DocumentSession session)
    {
        RecordTable4 table = session.GetNumberingPart();
        if (table == null)
        {
            // Without a numbering table nothing is added at all, including instances, even when
            // the settings part has headers.
            return;
        }
        for (int i = 0; i < table.GetSections().Count; i++)
        {
            BinaryRecord8 record = table.GetSections()[i];
            NumberingDefinition2 definition = new NumberingDefinition2();
            abstractNums.Add(definition);
            definition.SetNumberRunProperties(new UintValue((uint)record.GetVersion()));
            // Each definition stores its own position in the section list, which is the same index
            // FindIndexById later hands to instances.
            definition.SetParagraphProperties(new CounterValue2(i));
            // Locked takes precedence over single-item; a record that is neither becomes
            // multilevel.
            if (record.GetIsLocked())
            {
                definition.SetNumberingType(NumberingDefinition2.WlistTypeValues.HybridMultilevel);
            }
            else if (record.GetIsSingleItem())
            {
                definition.SetNumberingType(NumberingDefinition2.WlistTypeValues.SingleLevel);
            }
            else
            {
                definition.SetNumberingType(NumberingDefinition2.WlistTypeValues.Multilevel);
            }
            definition.SetLevelRunProperties(new UintValue(record.GetChecksum()));
            for (int j = 0; j < record.GetItems().Length; j++)
            {
                PropertyTable properties = record.GetItems()[j];
                ListLevelProperties level = new ListLevelProperties();
                // Each item is paired with the sample at the same index, so Samples must be at
                // least as long as Items.
                level.LoadLevelFormat(session, properties, j, record.GetSamples()[j]);
                definition.GetTabStops().Add(level);
            }
        }
        for (int k = 0; k < session.GetSettingsPart().bokm().Count; k++)
        {
            TableHeader2 header = session.GetSettingsPart().bokm()[k];
            ChainedHandler handler = new ChainedHandler();
            // Becomes -1 when no section record has a matching version.
            handler.SetIndexSource(new CounterValue2(FindIndexById(table.GetSections(), header.GetVersion())));
            // Instance numbers are 1-based: the first header gets 1, the third gets 3.
            handler.SetValueSource(new CounterValue2(k + 1));
            handler.SetNextHandler(new TextContainer2());
            for (int l = 0; l < header.GetEntries().Length; l++)
            {
                PackedRecord3 entry = header.GetEntries()[l];
                // Footer and header are overwritten for every entry, so after the loop they hold
                // the last entry's kind and identifier, while every entry still adds its own
                // level.
                handler.GetNextHandler().SetFooter(new CounterValue2((int)entry.GetKind()));
                handler.GetNextHandler().SetHeader(new CounterValue2(entry.GetIdentifier()));
                ListLevelProperties level = new ListLevelProperties();
                level.LoadLevelFormat(session, entry.GetNested(), l, 4095);
                handler.GetNextHandler().GetItems().Add(level);
            }
            numInstances.Add(handler);
        }
    }

    /// <summary>
    /// Linear search that returns the first matching position, or -1 when none matches or the list
    /// is empty.
    /// </summary>
    public static int FindIndexById(List<BinaryRecord8> records, int id)
    {
        int index = -1;
        for (int i = 0; i < records.Count; i++)
        {
            if (records[i].GetVersion() == id)
            {
                index = i;
                break;
            }
        }
        return index;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        return new ItemDescriptor2[0];
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        List<ItemDescriptor4> list = new List<ItemDescriptor4>();
        // Both references are added even when unset (null), always ahead of the definitions and
        // instances.
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580718679), primaryRef));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580718691), secondaryRef));
        foreach (NumberingDefinition2 item in abstractNums)
        {
            list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580718600), item));
        }
        foreach (ChainedHandler item2 in numInstances)
        {
            list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580718622), item2));
        }
        return list.ToArray();
    }
}
