/// <summary>
/// A record kind built with code 14 that carries one 64-bit flags field.
/// </summary>
internal sealed class PackedFlagsElement : BaseRecordKind
{
    ulong flags;

    public PackedFlagsElement() : base(14)
    {
    }

}
