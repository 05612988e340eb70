/// <summary>
/// Plain record header with 16-bit version and instance fields and a 32-bit unsigned length.
/// </summary>
struct ChunkHeader
{
    public ushort Version;

    public ushort Instance;

    public uint Length;
}
