/*
 * Records an ItemList's block size and picks a codec by the list's kind. A File kind gets a
 * FileItemList wrapping it, RawData and Resource get a one-byte Null placeholder, and any other
 * kind leaves the codec null.
 */
using System;

internal sealed class CodecSelector
{
    private readonly Int32 blockSize;
    private readonly ItemList codec;

    public CodecSelector(ItemList items)
    {
        this.blockSize = items.GetBlockSize();
        switch (items.GetKind())
        {
            case TagClass.File:
                this.codec = new FileItemList(items);
                break;
            case TagClass.RawData:
            case TagClass.Resource:
                this.codec = new ItemList(TagClass.Null, new Byte[1]);
                break;
        }
    }

    public Int32 GetBlockSize()
    {
        return this.blockSize;
    }

    public ItemList GetCodec()
    {
        return this.codec;
    }
}
