/// <summary>
/// Reserves a size field, writes a fixed 32-bit sequence to the snapshot, then patches the size
/// using the Sample content type.
/// </summary>
internal sealed class SampleDrawing : SessionHolder
{
    public void RunSample()
    {
        SizeFieldWriter sizeWriter = new SizeFieldWriter(GetInner());
        sizeWriter.WritePlaceholder();
        GetSnapshot().WriteBits(0, 1, false);
        GetSnapshot().WriteBits(0, 1, false);
        GetSnapshot().WriteBits(0, 1, false);
        GetSnapshot().WriteBits(1, 1, false);
        GetSnapshot().WriteBits(1, 1, false);
        GetSnapshot().WriteBits(0, 2, false);
        GetSnapshot().WriteBits(1, 1, false);
        GetSnapshot().WriteBits(0, 24, false);
        sizeWriter.PatchLength(ContentType2.Sample);
    }
}
