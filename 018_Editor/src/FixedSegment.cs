/// <summary>
/// Record kind 3 that carries one unsigned 32-bit value.
/// </summary>
internal sealed class FixedSegment : BaseRecordKind
{
    private uint value;

    public FixedSegment() : base(3)
    {
    }
}
