/*
 * Reads one hyperlink from a binary block into a Hyperlink object, then ties its cells to
 * formulas. ReadFields takes the ID, and the names from the name table. It reads five strings at
 * 4-byte steps, three Boolean flags from one byte, and a sort key at offset 34. OnEndRead then
 * resolves formulas. Each Boolean cell gets the matching hyperlink's formula from the master
 * shape, found by ID, plus its own bit from the 16-bit word at offset 43. The string cells are
 * resolved by cell index alone.
 */
using System.ComponentModel;
using Aspose.Diagram;

internal sealed class HyperlinkSection : FormulaRecordReader
{
    private Hyperlink hyperlink;
    private BlockSegment block;
    private StyleCollection2 nameTable;
    private byte[] data;
    public HyperlinkSection(DocumentContext2 context, Hyperlink hyperlink, BlockSegment block, LocalizedNameCollection localizedNames, StyleCollection2 nameTable) : base(context, block.GetData(), hyperlink.GetCells(), 46, localizedNames)
    {
        this.hyperlink = hyperlink;
        this.block = block;
        this.nameTable = nameTable;
        // The block's bytes are kept here because the flag readers index them directly.
        data = block.GetData();
    }

    protected override void OnEndRead()
    {
        int flags = BinaryConverter.ReadInt16(data, 43);
        // master is null when there is no master shape, when it has no hyperlinks, or when none
        // has this ID. Each Boolean cell then gets a null inherited formula.
        Hyperlink master = GetMasterShape() == null || GetMasterShape().Hyperlinks == null ? null : GetMasterShape().Hyperlinks.FindById(hyperlink.ID);
        // Each Boolean cell pairs a cell index with its own bit: NewWindow uses 5 and 32, Default
        // 7 and 128, Invisible 8 and 256.
        ResolveUnitFormula(hyperlink.NewWindow.Ufe, master == null ? null : master.NewWindow.Ufe, 5, flags, 32);
        ResolveUnitFormula(hyperlink.Default.Ufe, master == null ? null : master.Default.Ufe, 7, flags, 128);
        ResolveUnitFormula(hyperlink.Invisible.Ufe, master == null ? null : master.Invisible.Ufe, 8, flags, 256);
        ResolveUnitReference(hyperlink.Description.Ufev, 0);
        ResolveUnitReference(hyperlink.Address.Ufev, 1);
        ResolveUnitReference(hyperlink.SubAddress.Ufev, 2);
        ResolveUnitReference(hyperlink.ExtraInfo.Ufev, 3);
        ResolveUnitReference(hyperlink.Frame.Ufev, 4);
        ResolveUnitReference(hyperlink.SortKey.Ufev, 15);
    }

    protected override void ReadFields()
    {
        // ReadId must set ID before OnEndRead looks up the master hyperlink by it.
        ReadId();
        ReadDescription();
        ReadAddress();
        ReadSubAddress();
        ReadExtraInfo();
        ReadFrame();
        ReadNewWindow();
        ReadDefault();
        ReadInvisible();
        ReadSortKey();
    }

    private void ReadId()
    {
        hyperlink.ID = block.GetHeader().GetId();
        // Name and NameU change only when the table has an entry for this ID. Otherwise they keep
        // their earlier values.
        EntryData entry = nameTable.FindById(block.GetHeader().GetId());
        if (entry != null)
        {
            hyperlink.Name = entry.GetName();
            hyperlink.NameU = entry.GetValue();
        }
    }

    private void ReadDescription()
    {
        // The string fields use offsets 0, 4, 8, 12 and 16, each paired with cell indexes 0 to 4.
        ReadValue(hyperlink.Description, 0, 0);
    }

    private void ReadAddress()
    {
        ReadValue(hyperlink.Address, 4, 1);
    }

    private void ReadSubAddress()
    {
        ReadValue(hyperlink.SubAddress, 8, 2);
    }

    private void ReadExtraInfo()
    {
        ReadValue(hyperlink.ExtraInfo, 12, 3);
    }

    private void ReadFrame()
    {
        ReadValue(hyperlink.Frame, 16, 4);
    }

    private void ReadNewWindow()
    {
        // Byte 20 holds all three flags: bit 1 for NewWindow, 4 for Default and 8 for Invisible. A
        // clear bit maps to BOOL 1 and a set bit to BOOL 2. For example, 0x09 sets NewWindow and
        // Invisible.
        int flags = data[20];
        hyperlink.NewWindow.Value = (flags & 1) == 0 ? (BOOL) 1 : (BOOL) 2;
    }

    private void ReadDefault()
    {
        int flags = data[20];
        hyperlink.Default.Value = (flags & 4) == 0 ? (BOOL) 1 : (BOOL) 2;
    }

    private void ReadInvisible()
    {
        int flags = data[20];
        hyperlink.Invisible.Value = (flags & 8) == 0 ? (BOOL) 1 : (BOOL) 2;
    }

    private void ReadSortKey()
    {
        ReadValue(hyperlink.SortKey, 34, 15);
    }
}
