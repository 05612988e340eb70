using Aspose;

internal sealed class ObjectRecord : BaseRecordKind
{
    private object payload;

    public ObjectRecord() : base(7)
    {
    }
}
