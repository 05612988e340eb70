/// <summary>
/// Holds three long values named Start, End and Length; the class itself does not derive any one of
/// them from the others.
/// </summary>
internal sealed class BlockOffsets
{
    public long Start;
    public long End;
    public long Length;
}
