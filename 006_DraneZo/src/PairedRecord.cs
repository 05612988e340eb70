/*
 * Binary record made of two ItemListSerializer2 parts, read and written one after the other; both
 * start as fresh instances and can be swapped through the setters.
 */
using System.IO;

internal sealed class PairedRecord: BinaryRecord10
{
    private ItemListSerializer2 firstRecord = new ItemListSerializer2();

    private ItemListSerializer2 secondRecord = new ItemListSerializer2();

    public PairedRecord()
    {
    }

    public ItemListSerializer2 GetFirstRecord()
    {
        var self = this;

        return self.firstRecord;
    }

    public void SetFirstRecord(ItemListSerializer2 value)
    {
        firstRecord = value;
    }

    public ItemListSerializer2 GetSecondRecord()
    {
        var self = this;

        return self.secondRecord;
    }

    public void SetSecondRecord(ItemListSerializer2 value)
    {
        secondRecord = value;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        var self = this;

        // The first part is read before the second, in the same order WriteContent writes them, so
        // the two methods must stay in step.
        self.firstRecord.ReadFrom(reader);

        self.secondRecord.ReadFrom(reader);
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        var self = this;

        self.firstRecord.__nc8fb41e595cffe61f801d7f9(writer);

        self.secondRecord.__nc8fb41e595cffe61f801d7f9(writer);
    }
}
