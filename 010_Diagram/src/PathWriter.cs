/// <summary>
/// Encodes a drawing path as a bit stream through GetOwner(). Each Add method writes a fixed run of
/// flag bits followed by a width field and signed coordinates of that width. AddMove sets an
/// absolute position, while AddOffset and AddDelta write relative steps, and TotalX and TotalY
/// track the resulting position. The width comes from SumHelper.Compute over the values being
/// written.
/// </summary>
internal sealed class PathWriter : DocumentWrapper
{
    #region Constructors and Destructor

    public PathWriter(PageWriter2 writer)
        : base(writer)
    {
    }

    #endregion

    #region Public Methods

    public void AddStart()
    {
        GetOwner().WriteBit(false, false);
        GetOwner().WriteUnsigned(0, 5, true);
    }

    public void AddMove(int x, int y)
    {
        GetOwner().WriteBit(false, false);
        GetOwner().WriteBit(false, false);
        GetOwner().WriteBit(false, false);
        GetOwner().WriteBit(false, false);
        GetOwner().WriteBit(false, false);
        // Flag pattern 0,0,0,0,0,1 marks a move; the width goes in 5 bits, so widths up to 31 fit.
        GetOwner().WriteBit(true, false);

        int cycle;
        int[] tmp = new int[2];
        tmp[0] = x;
        tmp[1] = y;
        cycle = SumHelper.Compute(tmp);

        GetOwner().WriteUnsigned(cycle, 5, false);
        GetOwner().WriteSigned(x, cycle, false);
        GetOwner().WriteSigned(y, cycle, false);

        // A move replaces the totals rather than adding to them: AddMove(10, 20) then AddDelta(5,
        // 0) leaves TotalX 15 and TotalY 20.
        totalX = x;
        totalY = y;
    }

    public void AddClose()
    {
        GetOwner().WriteBit(false, false);
        GetOwner().WriteBit(false, false);
        GetOwner().WriteBit(true, false);
        GetOwner().WriteBit(false, false);
        GetOwner().WriteBit(false, false);
        GetOwner().WriteBit(false, false);
        GetOwner().WriteUnsigned(1, 1, false);
    }

    public void AddEnd()
    {
        GetOwner().WriteBit(false, false);
        GetOwner().WriteBit(false, false);
        GetOwner().WriteBit(false, false);
        GetOwner().WriteBit(false, false);
        GetOwner().WriteBit(true, false);
        GetOwner().WriteBit(false, false);
        GetOwner().WriteUnsigned(1, 1, false);
    }

    public void AddOffset(int dx1, int dy1, int dx2, int dy2)
    {
        GetOwner().WriteBit(true, false);
        GetOwner().WriteBit(false, false);

        int tmpCycle;
        int[] tmp = new int[4];
        tmp[0] = dx1;
        tmp[1] = dy1;
        tmp[2] = dx2;
        tmp[3] = dy2;
        tmpCycle = SumHelper.Compute(tmp);

        // The width is stored minus 2 in 4 bits, so only widths from 2 to 17 can be represented;
        // all four deltas share it.
        GetOwner().WriteUnsigned(tmpCycle - 2, 4, false);
        GetOwner().WriteSigned(dx1, tmpCycle, false);
        GetOwner().WriteSigned(dy1, tmpCycle, false);
        GetOwner().WriteSigned(dx2, tmpCycle, false);
        GetOwner().WriteSigned(dy2, tmpCycle, false);

        totalX += dx1 + dx2;
        totalY += dy1 + dy2;
    }

    public void AddDelta(int dx, int dy)
    {
        // A zero step writes no bits and leaves the totals unchanged.
        if (dx == 0 && dy == 0)
            return;

        GetOwner().WriteBit(true, false);
        GetOwner().WriteBit(true, false);

        int tmpCycle;
        int[] tmp = new int[2];
        tmp[0] = dx;
        tmp[1] = dy;
        tmpCycle = SumHelper.Compute(tmp);

        GetOwner().WriteUnsigned(tmpCycle - 2, 4, false);

        // After the width, one bit says both deltas follow; if not, a second bit is 1 when only dy
        // follows. For dx 0 and dy 5 the bits are 1,1, width-2, 0, 1, then dy alone.
        bool isXAndY = dx != 0 && dy != 0;
        bool isOnlyX = dx == 0;
        GetOwner().WriteBit(isXAndY, false);
        if (!isXAndY)
        {
            GetOwner().WriteBit(isOnlyX, false);
        }
        if (dx != 0)
        {
            GetOwner().WriteSigned(dx, tmpCycle, false);
        }
        if (dy != 0)
        {
            GetOwner().WriteSigned(dy, tmpCycle, false);
        }

        totalX += dx;
        totalY += dy;
    }

    public int TotalX()
    {
        return totalX;
    }

    public int TotalY()
    {
        return totalY;
    }

    #endregion

    #region Private Fields

    private int totalX;
    private int totalY;

    #endregion
}
