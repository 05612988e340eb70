/// <summary>
/// Mutable scan state with public fields: three four-slot arrays plus a position, mark, depth,
/// level and phase, all starting at zero or false.
/// </summary>
internal sealed class ScanState
{
    public bool[] Flags;
    public int Position;
    public int[] Counts;
    public int[] Offsets;
    public int Mark;
    public int Depth;
    public int Level;
    public int Phase;

    public ScanState()
    {
        this.Flags = new bool[4];
        this.Counts = new int[4];
        this.Offsets = new int[4];
        this.Position = 0;
        this.Mark = 0;
        this.Depth = 0;
        this.Level = 0;
        this.Phase = 0;
    }
}
