/// <summary>
/// Plain data holders with public fields and no behaviour: a static short table, integer bounds
/// with offsets, two offset and length pairs, a snapshot of text and graphics state, an owned start
/// and end range, and a chunk header that carries its bytes.
/// </summary>
internal static class TableData
{
    public static readonly short[] Values;
}

internal sealed class BoundsInfo
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int Width;
    public int Height;
    public int OffsetX;
    public int OffsetY;
}

internal class TimingInfo
{
    public int FirstOffset;
    public long FirstLength;
    public int SecondOffset;
    public long SecondLength;
}

internal struct GraphicsStateSnapshot
{
    internal float LineWidth;
    internal float FontSize;
    internal float HorizontalScale;
    internal float CharSpacing;
    internal int RenderMode;
    internal float WordSpacing;
    internal DraneZo.Matrix TextMatrix;
    internal int Flags;
    internal float Rise;
    internal DraneZo.Matrix CurrentMatrix;
    internal float Leading;
}

internal sealed class Range
{
    public RangeOwner Owner;
    public int Start;
    public int End;
}

internal sealed class ChunkHeader
{
    public long Offset;
    public int Length;
    public byte[] Data;
    public int Flags;
}
