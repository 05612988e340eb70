/// <summary>
/// Groups a short id, an sbyte flags value and a bool, using the default layout.
/// </summary>
internal struct PackedRecord
{
    public short Id;
    public sbyte Flags;
    public bool Enabled;
}
