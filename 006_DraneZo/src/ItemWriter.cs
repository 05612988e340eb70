/*
 * Looks up the owner of the item at a position in the data block's table and, if found, inserts a
 * symbol element from the matching index entry there.
 */
#nullable disable

internal sealed class ItemWriter : ITokenReader
{
    private DataBlock dataBlock;
    private RecordBase3 record;

    internal ItemWriter(DataBlock dataBlock, RecordBase3 record)
    {
        this.dataBlock = dataBlock;
        this.record = record;
    }

    public bool TryRead(LayoutItem5 layoutItem, ref int position)
    {
        int index = dataBlock.GetTable().IndexOf(layoutItem.GetCurrentItem().GetItem(position).GetOwner());
        // If the owner is not in the table, this returns false and leaves position unchanged.
        if (index == -1)
        {
            return false;
        }

        return WriteItem(layoutItem, ref position, index);
    }

    private bool WriteItem(LayoutItem5 layoutItem, ref int position, int index)
    {
        // An index past the index count throws.
        if (index <= dataBlock.GetIndexCount() - 1)
        {
            layoutItem.GetCurrentItem().Insert(position, new ElementState3(new SymbolKey(dataBlock.ToIndexArray()[index])));
            // Advance past the inserted element.
            position += 1;
            return true;
        }

        throw new BindingException(string.Format(StringDecoder2.DecodeString(1580480079), dataBlock.GetName()));
    }
}
