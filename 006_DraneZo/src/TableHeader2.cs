/*
 * A fixed 16-byte header record laid out as a 32-bit version, eight reserved bytes, an entry
 * count, two flag bytes and one padding byte. The BinaryRecord10 overrides read and write these
 * fields in that order.
 */
using System.IO;

internal sealed class TableHeader2 : BinaryRecord10
{

    public int GetVersion()
    {
        return this.version;
    }

    public void SetVersion(int value)
    {
        this.version = value;
    }

    public byte GetEntryCount()
    {
        return this.entryCount;
    }

    public void SetEntryCount(byte value)
    {
        this.entryCount = value;
    }

    public PackedRecord3[] GetEntries()
    {
        return this.Entries;
    }

    public void SetEntries(PackedRecord3[] value)
    {
        this.Entries = value;
    }

    public byte GetFlagOne()
    {
        return this.flagOne;
    }

    public void SetFlagOne(byte value)
    {
        this.flagOne = value;
    }

    public byte GetFlagTwo()
    {
        return this.flagTwo;
    }

    public void SetFlagTwo(byte value)
    {
        this.flagTwo = value;
    }

    protected override void ReadContent(BinaryReader input)
    {
        this.version = input.ReadInt32();
        input.ReadBytes(8);
        this.entryCount = input.ReadByte();
        this.flagOne = input.ReadByte();
        this.flagTwo = input.ReadByte();
        input.ReadByte();
        // Only sizes the array from the count: a count byte of 3 gives three null slots, and this
        // method reads none of the entries themselves.
        this.Entries = new PackedRecord3[(int)this.entryCount];
    }

    protected override void WriteContent(BinaryWriter output)
    {
        output.Write(this.version);
        // Two Int32 zeros fill the eight reserved bytes skipped on read, keeping the layout at 16
        // bytes. Whatever those bytes held when read is not kept.
        output.Write(0);
        output.Write(0);
        // Writes the stored count rather than Entries.Length, so SetEntries alone does not change
        // what is written. The count is at most 255 because the field is a byte.
        output.Write(this.entryCount);
        output.Write(this.flagOne);
        output.Write(this.flagTwo);
        output.Write((byte)0);
    }

    private int version;

    private byte entryCount;

    private byte flagOne;

    private byte flagTwo;

    public PackedRecord3[] Entries;

}
