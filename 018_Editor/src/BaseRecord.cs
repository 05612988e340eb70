internal sealed class BaseRecord : BaseRecordKind
{
    public BaseRecord() : base(12)
    {
    }
    private byte flags;
}
