/// <summary>
/// Base for segments with a BitMatrix payload. A subclass supplies the payload through
/// CreatePayload during the prologue. ReadBody reads four values with ciok(4), then a format value
/// with ciok(1) whose low bits set kind.
/// </summary>
internal abstract class RegionSegmentBase : xdr
{
    protected int width;

    protected int height;

    protected int depth;

    protected int flags;

    protected byte format;

    protected qds kind;

    protected BitMatrix payload;

    protected abstract BitMatrix CreatePayload();

    protected override void ReadPrologue()
    {
        base.ReadPrologue();
        payload = CreatePayload();
    }

    protected override void ReadBody()
    {
        base.ReadBody();
        width = fwvu.ciok(4);
        height = fwvu.ciok(4);
        depth = fwvu.ciok(4);
        flags = fwvu.ciok(4);
        format = (byte)fwvu.ciok(1);
        // Only bits 0 to 2 choose kind, so format 0x0D gives 5. The other bits stay only in
        // format.
        kind = (qds)(format & 7);
        fwvu.ciom();
    }

    internal int GetWidth()
    {
        return width;
    }

    internal int GetHeight()
    {
        return height;
    }

    internal int GetDepth()
    {
        return depth;
    }

    internal int GetFlags()
    {
        return flags;
    }

    internal BitMatrix GetPayload()
    {
        return payload;
    }

    internal qds GetKind()
    {
        return kind;
    }
}
