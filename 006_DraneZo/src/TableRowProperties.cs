/// <summary>
/// Holds one table row's properties read from binary sprm entries and exposes them in two ways.
/// ReadRowSprms fills fields from the sprm list, BuildLinkEntries hands all ten fields out as named
/// IResources entries, and WriteRowProperties emits justification, row height and cant-split into
/// an RTF container. Fields stay null until a sprm or setter fills them, and each write step skips
/// a null field.
/// </summary>
internal sealed class TableRowProperties : IResources {
    private CounterValue2 divId;
    private CounterValue2 gridBefore;
    private CounterValue2 gridAfter;
    private TableWidthProperty widthBefore;
    private TableWidthProperty widthAfter;
    private BoolFlagValue cantSplit;
    private WeightRule rowHeight;
    private BoolFlagValue tableHeader;
    private TableWidthProperty cellSpacing;
    private JustificationProperty justification;

    public WeightRule GetRowHeight() {
        return rowHeight;
    }

    public void SetRowHeight(WeightRule value) {
        rowHeight = value;
    }

    public BoolFlagValue GetHeaderRow() {
        return tableHeader;
    }

    public void SetHeaderRow(BoolFlagValue value) {
        tableHeader = value;
    }

    internal void ReadRowSprms(DocumentSession session, EntryList2 sprms, SizedItemList[] styles) {
        // Entries are applied in list order, so a later sprm for the same property replaces an
        // earlier one, and codes not in the switch are ignored.
        foreach (SprmEntry entry in sprms.GetItems()) {
            int code = entry.GetSprm().GetCode();

            SprmOperation operation = (SprmOperation)code;

            switch (operation) {
            // Both sprm variants set the cant-split flag from the first operand byte.
            case SprmOperation.sprmTFCantSplit90:
            case SprmOperation.sprmTFCantSplit:
                cantSplit = new BoolFlagValue((int)entry.ToBytes()[0]);

                break;
            case SprmOperation.sprmTTableHeader:
                // The first operand byte becomes the header-row flag.
                tableHeader = new BoolFlagValue((int)entry.ToBytes()[0]);

                break;
            case SprmOperation.sprmTIpgp:
                // The first four operand bytes are read as an Int32.
                divId = new CounterValue2(System.BitConverter.ToInt32(entry.ToBytes(), 0));

                break;
            case SprmOperation.sprmTWidthBefore:
                // The width is the Int16 at operand bytes 1 and 2, skipping byte 0, and is always
                // stored as a Dxa width.
                widthBefore = new TableWidthProperty(TableWidthProperty.WtableWidthPropertyType.Dxa, System.BitConverter.ToInt16(entry.ToBytes(), 1));

                break;
            case SprmOperation.sprmTWidthAfter:
                widthAfter = new TableWidthProperty(TableWidthProperty.WtableWidthPropertyType.Dxa, System.BitConverter.ToInt16(entry.ToBytes(), 1));

                break;
            case SprmOperation.sprmTDyaRowHeight:
                rowHeight = new WeightRule();

                short height = System.BitConverter.ToInt16(entry.ToBytes(), 0);

                // A positive height means at-least, and zero or negative means exact with the
                // absolute value. For example, 240 gives at-least 240, -360 gives exact 360 and 0
                // gives exact 0. Widening to int before Math.Abs keeps -32768 from overflowing.
                if (height > 0) {
                    rowHeight.SetRule(Aspose.Doc.ML.WheightRuleType.At_least);
                    rowHeight.SetSource(new ScoreValue((uint)height));
                } else {
                    rowHeight.SetRule(Aspose.Doc.ML.WheightRuleType.Exact);
                    rowHeight.SetSource(new ScoreValue((uint)System.Math.Abs((int)height)));
                }

                break;
            }
        }
    }

    /// <summary>
    /// Returns an empty array, so this type contributes only link entries.
    /// </summary>
    public ItemDescriptor2[] BuildEntries() {
        return new ItemDescriptor2[0];
    }

    public ItemDescriptor4[] BuildLinkEntries() {
        // Lists all ten fields in a fixed order under encoded names, and fields that were never
        // set are passed as null references.
        System.Collections.Generic.List<ItemDescriptor4> entries = new System.Collections.Generic.List<ItemDescriptor4>();

        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672662), (IResources)divId));

        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580666212), (IResources)gridBefore));

        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580666231), (IResources)gridAfter));

        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580666119), (IResources)widthBefore));

        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580666133), (IResources)widthAfter));

        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580666152), (IResources)cantSplit));

        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580666168), (IResources)rowHeight));

        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580666313), (IResources)tableHeader));

        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580662964), (IResources)cellSpacing));

        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672304), (IResources)justification));

        ItemDescriptor4[] result = entries.ToArray();

        return result;
    }

    internal void WriteRowProperties(RtfContainer container) {
        if (justification != null) {
            justification.WriteJustification(container);
        }

        if (rowHeight != null) {
            rowHeight.Validate(container);
        }

        if (cantSplit != null) {
            // The cant-split item takes one of two encoded values, chosen by IsEnabled.
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580672168), cantSplit.IsEnabled() ? StringDecoder2.GetString(1580672149) : StringDecoder2.GetString(1580666329)));
        }
    }
}
