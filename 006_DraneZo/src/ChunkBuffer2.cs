/// <summary>
/// Holds a byte array together with a long position and two int counters as public mutable fields,
/// with no logic.
/// </summary>
internal sealed class ChunkBuffer2
{
    public long Position;
    public int Length;
    public byte[] Data;
    public int Count;
}
