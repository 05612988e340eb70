/// <summary>
/// Writes a fixed sequence through the wrapped writer. It calls yuh on a header writer built over
/// it, then makes eight iid calls on the owner with fixed argument pairs and false, then calls yuh
/// again with EntryFlag2.e. These calls run strictly in this order.
/// </summary>
internal sealed class RecordWriter : DocumentWrapper
{
    public RecordWriter(PageWriter2 writer)
        : base(writer)
    {
    }

    public void WriteRecords()
    {
        RecordHeaderWriter headerWriter = new RecordHeaderWriter(GetWrapped());
        headerWriter.yuh();
        GetOwner().iid(0, 1, false);
        GetOwner().iid(0, 1, false);
        GetOwner().iid(0, 1, false);
        GetOwner().iid(1, 1, false);
        GetOwner().iid(1, 1, false);
        GetOwner().iid(0, 2, false);
        GetOwner().iid(1, 1, false);
        GetOwner().iid(0, 24, false);
        headerWriter.yuh(EntryFlag2.e);
    }
}
