/// <summary>
/// Fills two lists from a DocumentSession in LoadNumbering and exposes them as link entries. Each
/// section record of the numbering part becomes one NumberingDefinition with one level per item.
/// Each header from the settings part becomes a LayoutBlock2 that points back at a section. IsEmpty
/// and BuildLinkEntries read both lists, while BuildEntries returns an empty array whatever the
/// state.
/// </summary>
internal sealed class NumberingMapper : IResources
{
    private global::System.Collections.Generic.List<NumberingDefinition> definitions = new global::System.Collections.Generic.List<NumberingDefinition>();
    private global::System.Collections.Generic.List<LayoutBlock2> layoutBlocks = new global::System.Collections.Generic.List<LayoutBlock2>();
    public NumberingMapper()
    {
    }

    public ItemDescriptor2[] BuildEntries()
    {
        return new ItemDescriptor2[0];
    }

    public bool IsEmpty()
    {
        // Returns true only when both the blocks and the definitions lists are empty.
        if (layoutBlocks.Count != 0)
            return false;

        bool empty = (definitions.Count == 0);
        return empty;
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        var entries = new global::System.Collections.Generic.List<ItemDescriptor4>();
        // Definitions are listed before layout blocks, and all entries use the same decoded key.
        foreach (var definition in definitions)
        {
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672078), definition));
        }

        foreach (var block in layoutBlocks)
        {
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672078), block));
        }

        return entries.ToArray();
    }

    /// <summary>
    /// Appends to the lists without clearing them, so each call adds another full set. When the
    /// session has no numbering part, the method returns before reading the settings blocks as
    /// well.
    /// </summary>
    public void LoadNumbering(DocumentSession session)
    {
        NumberingDefinition definition;
        BinaryRecord8 record;
        int levelIndex, sectionIndex, blockIndex, entryIndex;
        var numbering = session.GetNumberingPart();
        if (numbering == null)
            return;

        LayoutBlock2 block;
        for (sectionIndex = 0; sectionIndex < numbering.GetSections().Count; sectionIndex++)
        {
            record = numbering.GetSections()[sectionIndex];
            definition = new NumberingDefinition();
            definition.SetProperties(new CounterValue2(sectionIndex));
            definition.SetLinkedNumbering(new UintValue((uint)record.GetVersion()));
            // The locked flag is checked before the single-item flag, so a record with both set
            // gets HybridMultilevel.
            if (record.GetIsLocked())
            {
                definition.SetLevelType(NumberingDefinition.MultiLevelType.HybridMultilevel);
            }
            else if (record.GetIsSingleItem())
            {
                definition.SetLevelType(NumberingDefinition.MultiLevelType.SingleLevel);
            }
            else
            {
                definition.SetLevelType(NumberingDefinition.MultiLevelType.Multilevel);
            }

            definition.SetNumbering(new UintValue(record.GetChecksum()));
            for (levelIndex = 0; levelIndex < record.GetItems().Length; levelIndex++)
            {
                var properties = record.GetItems()[levelIndex];
                var level = new ListLevelProperties();
                // GetSamples is indexed by item position, so it must hold at least as many entries
                // as GetItems.
                level.LoadLevelFormat(session, properties, levelIndex, record.GetSamples()[levelIndex]);
                definition.GetOverrides().Add(level);
            }

            definitions.Add(definition);
        }

        TextContainer2 container;
        TableHeader2 header;
        for (blockIndex = 0; blockIndex < session.GetSettingsPart().bokm().Count; blockIndex++)
        {
            header = session.GetSettingsPart().bokm()[blockIndex];
            block = new LayoutBlock2();
            // Block numbers are one-based: the first header becomes 1.
            block.Secondary(new CounterValue2(blockIndex + 1));
            // The primary value is the position of the section whose id matches the header's
            // version, as found by NumberingPart.FindIndexById.
            block.Primary(new CounterValue2(NumberingPart.FindIndexById(numbering.GetSections(), header.GetVersion())));
            for (entryIndex = 0; entryIndex < header.GetEntries().Length; entryIndex++)
            {
                container = new TextContainer2();
                var entry = header.GetEntries()[entryIndex];
                container.SetFooter(new CounterValue2((int)entry.GetKind()));
                container.SetHeader(new CounterValue2(entry.GetIdentifier()));
                var level = new ListLevelProperties();
                // Section levels take a per-item sample, but entry levels always get 4095 as the
                // last argument.
                level.LoadLevelFormat(session, entry.GetNested(), entryIndex, 4095);
                container.GetItems().Add(level);
                block.Items().Add(container);
            }

            layoutBlocks.Add(block);
        }
    }
}
