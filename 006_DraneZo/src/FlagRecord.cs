/// <summary>
/// Groups a count, an offset and a flags byte as one value.
/// </summary>
internal struct FlagRecord
{
    public int Count;
    public int Offset;
    public byte Flags;
}
