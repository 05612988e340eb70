/// <summary>
/// Mutable scan fields. The constructor gives Flags, Weights and Offsets four slots each and sets
/// every integer to zero.
/// </summary>
internal sealed class ScanState
{
    public bool[] Flags;

    public int Depth;

    public int[] Weights;

    public int[] Offsets;

    public int Start;

    public int End;

    public int Index;

    public int Level;

    public ScanState()
    {
        Flags = new bool[4];
        Weights = new int[4];
        Offsets = new int[4];
        Depth = 0;
        Start = 0;
        End = 0;
        Index = 0;
        Level = 0;
    }
}
