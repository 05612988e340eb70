/*
 * Builds a numbering catalog from a document: one AbstractNumbering per entry in its entry table,
 * with one ListLevel per block, and one NumberingInstance per palette record, with one ListLevel
 * per item. Populate returns early when the entry table is null, and then no instances are built
 * either. Populate appends to the existing lists, so a second call adds every item again. GetRules
 * then exposes the two id lists followed by all levels and all instances as named child rules.
 */
using System.Collections.Generic;

internal sealed class BackgroundStyle : IStyleCatalog
{
    private ExtensionList abstractNumId;
    private ExtensionList numId;
    private List<AbstractNumbering> levels = new List<AbstractNumbering>();
    private List<NumberingInstance> instances = new List<NumberingInstance>();

    public BackgroundStyle()
    {
    }
        
    public ExtensionList GetAbstractNumId()
    {
        return this.abstractNumId;
    }

    public void SetAbstractNumId(ExtensionList value)
    {
        this.abstractNumId = value;
    }

    public List<AbstractNumbering> GetLevels()
    {
        return this.levels;
    }

    public List<NumberingInstance> GetInstances()
    {
        return this.instances;
    }

    public void SetInstances(List<NumberingInstance> value)
    {
        this.instances = value;
    }

    public ExtensionList GetNumId()
    {
        return this.numId;
    }

    public void SetNumId(ExtensionList value)
    {
        this.numId = value;
    }
        
    public void Populate(Document8 document)
    {
        EntryTable entryTable = document.eaqc();
        if (entryTable == null)
            return;

        for (int entryIndex = 0; entryIndex < entryTable.GetEntries().Count; entryIndex++)
        {
            StreamState entry = entryTable.GetEntries()[entryIndex];
            AbstractNumbering numbering = new AbstractNumbering();
            levels.Add(numbering);
            // The entry's window size is also the key that FindLevelIndex matches record ids
            // against.
            numbering.SetLinkedStyle(new ValueHolder3((uint)entry.GetWindowSize()));
            // Holds the zero-based index of the entry.
            numbering.SetExtension(new ExtensionList(entryIndex));
            // A trailer takes precedence over the final flag; an entry with neither becomes
            // Multilevel.
            if (entry.GetHasTrailer())
                numbering.SetListType(AbstractNumbering.WlistTypeValues.HybridMultilevel);
            else if (entry.GetIsFinal())
                numbering.SetListType(AbstractNumbering.WlistTypeValues.SingleLevel);
            else
                numbering.SetListType(AbstractNumbering.WlistTypeValues.Multilevel);
            numbering.SetOutlineDefinition(new ValueHolder3(entry.GetChecksum()));
            for (int blockIndex = 0; blockIndex < entry.GetBlocks().Length; blockIndex++)
            {
                FontTable2 block = entry.GetBlocks()[blockIndex];
                ListLevel level = new ListLevel();
                // Each block is applied with its own index and the code length stored at the same
                // position.
                level.ApplyFromDocument(document, block, blockIndex, entry.GetCodeLengths()[blockIndex]);
                numbering.GetLevels().Add(level);
            }
        }

        for (int recordIndex = 0; recordIndex < document.eapy().dzej().Count; recordIndex++)
        {
            PaletteRecord record = document.eapy().dzej()[recordIndex];
            NumberingInstance instance = new NumberingInstance();
            // Links the instance to the entry whose window size equals the record id, or to -1
            // when none does.
            instance.chga(new ExtensionList(FindLevelIndex(entryTable.GetEntries(), record.GetId())));
            // Instance ids are one-based: record 0 gets 1.
            instance.chge(new ExtensionList(recordIndex + 1));
            instance.chgc(new BindingSet());
            for (int itemIndex = 0; itemIndex < record.GetEntries().Length; itemIndex++)
            {
                PaletteEntry item = record.GetEntries()[itemIndex];
                instance.chgb().SetSecondaryBinding(new ExtensionList((int)item.GetKind()));
                instance.chgb().SetPrimaryBinding(new ExtensionList(item.GetRecordId()));
                ListLevel level = new ListLevel();
                // Instance levels always receive 4095 as the code length, where abstract levels
                // use the entry's own code length.
                level.ApplyFromDocument(document, item.GetPayload(), itemIndex, 4095);
                instance.chgb().GetEntries().Add(level);
            }
            instances.Add(instance);
        }
    }

    /// <summary>
    /// Linear scan returning the first entry whose window size equals id; an empty list or no match
    /// gives -1.
    /// </summary>
    public static int FindLevelIndex(List<StreamState> entries, int id)
    {
        int index = -1;
        for (int i = 0; i < entries.Count; i++)
        {
            StreamState entry = entries[i];
            if (entry.GetWindowSize() == id)
            {
                index = i;
                break;
            }
        }
        return index;
    }

    /// <summary>
    /// Always an empty array.
    /// </summary>
    public NameValuePair2[] GetSheets()
    {
        return new NameValuePair2[0];
    }

    public ChildNode2[] GetRules()
    {
        List<ChildNode2> list = new List<ChildNode2>();
        // A null id list is cast to null and still added as a rule.
        list.Add(new ChildNode2(StringTable5.Lookup(-844727482), (IStyleCatalog)abstractNumId));
        list.Add(new ChildNode2(StringTable5.Lookup(-844727470), (IStyleCatalog)numId));
        foreach (AbstractNumbering level in levels)
        {
            list.Add(new ChildNode2(StringTable5.Lookup(-844727445), (IStyleCatalog)level));
        }
        foreach (NumberingInstance instance in instances)
        {
            list.Add(new ChildNode2(StringTable5.Lookup(-844727427), (IStyleCatalog)instance));
        }
        return list.ToArray();
    }
}
