/// <summary>
/// Moves a big-endian reader to position Checksum + 2 whenever it is not already there, so later
/// reads start from that point.
/// </summary>
internal sealed class AlignmentPadder : NamedEntry2
{
    private ushort padding;

    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetName()
    {
        return StringDecoder2.GetString(1580479103);
    }

    internal override void __n4deed728285d7e8fddd012cd(BigEndianReader reader)
    {
        if (reader.GetPosition() != (long)(ulong)(Checksum + 2u))
        {
            reader.Seek(Checksum + 2u);
        }
    }
}
