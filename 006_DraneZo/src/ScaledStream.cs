/// <summary>
/// Write-only stream that encodes each Write call on its own. It copies the requested slice and
/// passes it to a new LosslessBitEncoder set to a Fixed block type, not finished, and without
/// strict alignment, together with the stored mode, quality and level. No encoder state is carried
/// from one call to the next.
/// </summary>
internal sealed class ScaledStream : WriteOnlyStream
{
    private readonly CompressionMode4 mode;
    private readonly float quality;
    private readonly int level;
    internal ScaledStream(System.IO.Stream a, CompressionMode4 b, float c, int d) : base(a)
    {
        mode = b;
        quality = c;
        level = d;
    }
    public override void Write(byte[] a, int b, int c)
    {
        LosslessBitEncoder d = new LosslessBitEncoder();
        d.SetBlockType(BlockType.Fixed);
        d.SetFinished(false);
        d.SetStrictAlignment(false);
        byte[] e = new byte[c];
        System.Array.Copy(a, b, e, 0, c);
        d.Encode(e, this.mode, this.quality, level, bvjm);
    }
}
