/// <summary>
/// Field-only data holders and two abstract bases with no bodies. Without constructors, every field
/// starts at its default: null for arrays and objects, zero for ints.
/// </summary>
internal sealed class ByteBlocks
{
    internal byte[][] Blocks;
}

internal sealed class GlyphData : msw
{
    public ushort[] GlyphIndices;

    public xsm[] GlyphRuns;
}

internal abstract class ElementBase : buh
{
    internal abstract string GetElementName();
}

internal sealed class ClipBounds
{
    public int Left;

    public int Top;

    public int Right;

    public int Bottom;

    public int OffsetX;

    public int OffsetY;

    public int MarginX;

    public int MarginY;

    public int PaddingX;

    public int PaddingY;
}

internal abstract class BufferedStreamBase : System.IO.Stream
{
    /// <summary>
    /// This takes an int, unlike Stream.SetLength, which takes a long, so lengths above
    /// int.MaxValue cannot be passed.
    /// </summary>
    public abstract void SetLengthInternal(int length);
}

internal sealed class ResultState
{
    public object FirstValue;

    public object SecondValue;

    public int Status;
}

internal sealed class PointPair2
{
    public int X;

    public int Y;
}

internal sealed class MetricsBlock
{
    public int Ascent;

    public int Descent;

    public int LineGap;

    public int Leading;

    public int Width;

    public int Height;

    public int OffsetX;

    public int OffsetY;
}
