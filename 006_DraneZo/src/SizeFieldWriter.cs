/// <summary>
/// Reserves six zero bytes at the current position, and later measures what follows them and seeks
/// back to write a typed length field there before returning to the end. WritePlaceholder must run
/// first; for example, start 100 and position 150 give a length of 44.
/// </summary>
internal sealed class SizeFieldWriter : SessionHolder
{
    private long start;
    public void WritePlaceholder()
    {
        start = GetSnapshot().GetWriter().BaseStream.Position;
        GetSnapshot().WriteBytes(new byte[6]);
    }

    public void PatchLength(ContentType2 type)
    {
        int length = (int)(GetSnapshot().GetWriter().BaseStream.Position - start - 6);
        GetSnapshot().GetWriter().Seek((int)start, System.IO.SeekOrigin.Begin);
        GetSnapshot().WriteLengthField(type, length);
        GetSnapshot().GetWriter().Seek(0, System.IO.SeekOrigin.End);
    }
}
