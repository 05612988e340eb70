/*
 * Reads a Word section's column settings from sprms and exposes them for output. ApplyColumnSprm
 * must get the column count sprm before any per-column width or spacing sprm. The count sprm
 * creates the columns array, and IsColumnOperand drops per-column sprms that come before it.
 * GetFonts and GetXObjects report the fields and the per-column nodes as named entries.
 * WriteColumnProperties writes the table, plus the shared spacing when it has been set.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ColumnLayout : IResourceLists
{
    private Counter counter;
    private TwipValue spacing;
    private ColumnTable table;
    private ColumnNode[] columns;
    /// <summary>
    /// Unlike counter, this field is not null from the start: it holds a zero Counter.
    /// </summary>
    private Counter initialCounter = new Counter(0);

    public ColumnLayout()
    {
    }

    internal bool ApplyColumnSprm(SprmReader reader)
    {
        bool handled = true;
        // A code matching none of the cases reaches default, and the method returns false to show
        // the sprm was not consumed here.
        WordSprm sprm = (WordSprm)reader.GetSprm().GetCode();
        switch (sprm)
        {
            case WordSprm.sprmSCcolumns:
            {
                // The stored value is one less than the column count, so an operand of 1 gives 2
                // columns. The check count >= 0 rejects stored values below -1, and a stored -1
                // gives an empty table.
                int count = BitConverter.ToInt16(reader.GetOperand(), 0) + 1;
                if (count >= 0)
                {
                    table = new ColumnTable(count);
                    // The array is sized from the table's own count, and every slot is filled so
                    // per-column sprms can index it. A repeated count sprm replaces the table and
                    // drops the widths already set.
                    columns = new ColumnNode[table.GetCount()];
                    for (int i = 0; i < columns.Length; i++)
                    {
                        columns[i] = new ColumnNode();
                    }
                }
                break;
            }
            case WordSprm.sprmSDxaColumns:
                // A single spacing value, read as an unsigned 16-bit twip amount, for the section
                // as a whole.
                spacing = new TwipValue((uint)BitConverter.ToUInt16(reader.GetOperand(), 0));
                break;
            case WordSprm.sprmSDxaColWidth:
            {
                byte[] operand = reader.GetOperand();
                // Byte 0 of the operand is the column index and bytes 1 and 2 hold the width. An
                // index of 1, for example, targets the second column.
                if (IsColumnOperand(operand))
                {
                    columns[operand[0]].SetWidth(new TwipValue((uint)BitConverter.ToUInt16(operand, 1)));
                }
                break;
            }
            case WordSprm.sprmSDxaColSpacing:
            {
                byte[] operand = reader.GetOperand();
                if (IsColumnOperand(operand))
                {
                    columns[operand[0]].SetSpacing(new TwipValue((uint)BitConverter.ToUInt16(operand, 1)));
                }
                break;
            }
            default:
                handled = false;
                break;
        }
        return handled;
    }

    private bool IsColumnOperand(byte[] operand)
    {
        // Requires the columns array to exist, at least three operand bytes, and an index below
        // the column count. Otherwise the sprm is ignored but still reported as handled.
        return columns != null && operand != null && operand.Length >= 3 && operand[0] < columns.Length;
    }

    /// <summary>
    /// Returns four named entries. The fields are passed without null checks, so a field not set
    /// yet goes in as null.
    /// </summary>
    public Item[] GetFonts()
    {
        List<Item> items = new List<Item>();
        items.Add(new Item(StringTable.Get(-566613942), (ITextProvider)counter));
        items.Add(new Item(StringTable.Get(-566613994), (ITextProvider)spacing));
        items.Add(new Item(StringTable.Get(-566613925), (ITextProvider)table));
        items.Add(new Item(StringTable.Get(-566613907), (ITextProvider)initialCounter));
        return items.ToArray();
    }

    public ChildEntry[] GetXObjects()
    {
        List<ChildEntry> children = new List<ChildEntry>();
        // Before a count sprm has been applied this returns an empty array.
        if (columns != null)
        {
            foreach (ColumnNode column in columns)
            {
                children.Add(new ChildEntry(StringTable.Get(-566613897), (IResourceLists)column));
            }
        }
        return children.ToArray();
    }

    /// <summary>
    /// Writes nothing until a column count sprm has created the table. Spacing is written only when
    /// sprmSDxaColumns has set it.
    /// </summary>
    internal void WriteColumnProperties(RecordWriter writer, WriterContext context)
    {
        if (table == null)
        {
            return;
        }
        writer.Write(new WriteEntry(StringTable.Get(-566613895), (ITextProvider)table));
        if (spacing != null)
        {
            // Writes spacing as the raw value from GetValue, not as the TwipValue object itself.
            writer.Write(new WriteEntry(StringTable.Get(-566613868), ValueFactory.Create(spacing.GetValue())));
        }
    }
}
