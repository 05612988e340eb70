sealed internal partial class CellState
{
    private bool enabled;
    private StateInfo state;
    internal int width;
    internal int height;
    internal int offset;
    internal ZlibStream context;
    internal Palette palette;
    internal uint flags;
    internal uint mask;
    /// <summary>
    /// Created once in the static constructor and shared by every CellState, so writing into it
    /// changes it for all instances.
    /// </summary>
    private static readonly byte[] marker;
    public CellState() => enabled = true;
    /// <summary>
    /// Lets callers choose the initial enabled flag; the parameterless constructor sets it to true.
    /// </summary>
    public CellState(bool c) => enabled = c;
    static CellState() => marker = new byte[4]
    {
      (byte) 0,
      (byte) 0,
      byte.MaxValue,
      byte.MaxValue
    };
}
