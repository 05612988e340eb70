/// <summary>
/// Holds mutable decoding state: three four-slot arrays (flags, lengths, codes) and five integer
/// counters, all public and zeroed by the constructor.
/// </summary>
internal sealed class DecodeTables
{
    public bool[] Flags;
    public int Index;
    public int[] Lengths;
    public int[] Codes;
    public int Mark;
    public int Depth;
    public int Count;
    public int Limit;

    public DecodeTables()
    {
        Flags = new bool[4];
        Lengths = new int[4];
        Codes = new int[4];
        Index = 0;
        Mark = 0;
        Depth = 0;
        Count = 0;
        Limit = 0;
    }
}
