/// <summary>
/// Record read from a byte buffer at a given position, whose format template comes from a string
/// table entry.
/// </summary>
internal sealed class ArcChunk : FormattedRecord
{
    public ArcChunk(byte[] buffer, int position, ShapeTextResolver reader)
        : base(buffer, position, reader)
    {
    }

    protected override string GetFormatTemplate()
    {
        return StringTable.GetString2(-231456351);
    }
}
