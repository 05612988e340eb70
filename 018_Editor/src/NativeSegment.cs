/// <summary>
/// Record kind 0 that holds a native-sized integer handle.
/// </summary>
internal sealed class NativeSegment : BaseRecordKind
{
    private nint handle;

    public NativeSegment() : base(0)
    {
    }
}
