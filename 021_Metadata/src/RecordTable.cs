/*
 * Holds a list of ImageHeaderBlock records read from a binary record stream and writes it back.
 * GetDataEnd seeks to the data start, reads a record count and then reads that many entries. The
 * count is 16-bit when GetFlags is zero and 32-bit otherwise. WriteRecords emits the count in the
 * same width, followed by each record's data. AddRecord and RemoveRecord edit the list in place,
 * and each calls ecq first.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Exceptions;
using System.IO;

internal sealed class RecordTable : StreamRecord
{
    private IReadOnlyList<ImageHeaderBlock> records;

    public IReadOnlyList<ImageHeaderBlock> GetRecords()
    {
        return this.records;
    }

    private void SetRecords(IReadOnlyList<ImageHeaderBlock> value)
    {
        this.records = value;
    }

    public void RemoveRecord(uint id)
    {
        this.ecq();

        ReadOnlyList<ImageHeaderBlock> readOnlyList = (ReadOnlyList<ImageHeaderBlock>)(object)this.GetRecords();
        // The loop walks backwards so that removing an item does not shift indices still to be
        // visited. Every record whose ValueCount equals id is removed, and an absent id changes
        // nothing.
        for (int i = readOnlyList.Count - 1; i >= 0; i--)
        {
            if (readOnlyList[i].ValueCount() == id)
            {
                readOnlyList.RemoveItemAt(i);
            }
        }
    }

    public uint AddRecord(string name, string value)
    {
        this.ecq();

        // A new id is the last record's ValueCount plus one, or 1 when the list is empty. For
        // example, if the last id is 7, the new record gets 8.
        uint id = this.GetRecords().Count == 0 ? 0x00000001 :
            this.GetRecords()[this.GetRecords().Count - 1].ValueCount() + 0x00000001;

        ((ReadOnlyList<ImageHeaderBlock>)(object)this.GetRecords()).AddItem(new ImageHeaderBlock(id, name, value, this.kvc()));

        return id;
    }

    protected override void GetDataEnd()
    {
        base.GetDataEnd();

        this.kve().Seek(this.GetDataStart(), SeekOrigin.Begin);

        uint count = 0 == this.GetFlags() ?
            this.kvd().ljh(this.kve(), sizeof(ushort)) :
            this.kvd().ljd(this.kve(), sizeof(uint));

        ReadOnlyList<ImageHeaderBlock> readOnlyList = new ReadOnlyList<ImageHeaderBlock>();
        for (int i = 0; i < ((long)count); i++)
        {
            BinaryRecord2 entry = this.kvc().__n1a9b2ce871041db8e731a86b();

            entry.kvf();
            // The stream moves to the entry's offset plus its size, so the next entry is read from
            // just past this one whatever kvf consumed.
            this.kve().Seek(entry.Offset + (long)(entry.LongSize), SeekOrigin.Begin);
            readOnlyList.AddItem((ImageHeaderBlock)(object)entry);
        }

        this.SetRecords(readOnlyList);
    }

    protected override void WriteRecords(Stream stream)
    {
        // The count width must match what GetDataEnd reads for the same flags, or the written data
        // would not read back correctly.
        if (0 == this.GetFlags())
        {
            this.kvd().heb(stream, (ushort)this.GetRecords().Count);
        }
        else
        {
            this.kvd().heb(stream, (uint)this.GetRecords().Count);
        }

        for (int i = 0; i < this.GetRecords().Count; i++)
        {
            var structure = this.GetRecords()[i];

            structure.WriteData(stream);
        }
    }
}
