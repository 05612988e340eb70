/// <summary>
/// Encodes path drawing records as bit fields through the context's writer while tracking the pen
/// position that GetX and GetY report. SetPosition writes an absolute move: six flag bits, a 5-bit
/// width from PathEncoder2.GetBitCount, then x and y, and replaces the position. WriteCurve (flags
/// 1,0) and WriteRelative (flags 1,1) store width minus 2 in 4 bits and add their deltas to the
/// position; WriteRelative writes nothing for (0,0) and omits a zero component, so (0,5) emits
/// general 0, vertical 1, then only 5. WriteEmpty, WriteClose and WriteLine emit fixed patterns and
/// leave the position unchanged.
/// </summary>
internal sealed class PathBuilder5 : ContextHolder4
{
    private int currentX;
    private int currentY;

    public void WriteEmpty()
    {
        GetContextData().WriteBit(false, false);
        GetContextData().WriteUnsigned(0, 5, true);
    }

    public void SetPosition(int x, int y)
    {
        GetContextData().WriteBit(false, false);
        GetContextData().WriteBit(false, false);
        GetContextData().WriteBit(false, false);
        GetContextData().WriteBit(false, false);
        GetContextData().WriteBit(false, false);
        GetContextData().WriteBit(true, false);
        int bits = PathEncoder2.GetBitCount(new int[] { x, y });
        GetContextData().WriteUnsigned(bits, 5, false);
        GetContextData().WriteSigned(x, bits, false);
        GetContextData().WriteSigned(y, bits, false);
        currentX = x;
        currentY = y;
    }

    public void WriteClose()
    {
        GetContextData().WriteBit(false, false);
        GetContextData().WriteBit(false, false);
        GetContextData().WriteBit(true, false);
        GetContextData().WriteBit(false, false);
        GetContextData().WriteBit(false, false);
        GetContextData().WriteBit(false, false);
        GetContextData().WriteUnsigned(1, 1, false);
    }

    public void WriteLine()
    {
        GetContextData().WriteBit(false, false);
        GetContextData().WriteBit(false, false);
        GetContextData().WriteBit(false, false);
        GetContextData().WriteBit(false, false);
        GetContextData().WriteBit(true, false);
        GetContextData().WriteBit(false, false);
        GetContextData().WriteUnsigned(1, 1, false);
    }

    public void WriteCurve(int controlX, int controlY, int anchorX, int anchorY)
    {
        GetContextData().WriteBit(true, false);
        GetContextData().WriteBit(false, false);
        int bits = PathEncoder2.GetBitCount(new int[] { controlX, controlY, anchorX, anchorY });
        GetContextData().WriteUnsigned(bits - 2, 4, false);
        GetContextData().WriteSigned(controlX, bits, false);
        GetContextData().WriteSigned(controlY, bits, false);
        GetContextData().WriteSigned(anchorX, bits, false);
        GetContextData().WriteSigned(anchorY, bits, false);
        currentX += controlX + anchorX;
        currentY += controlY + anchorY;
    }

    public void WriteRelative(int dx, int dy)
    {
        if (dx == 0 && dy == 0)
        {
            return;
        }
        GetContextData().WriteBit(true, false);
        GetContextData().WriteBit(true, false);
        int bits = PathEncoder2.GetBitCount(new int[] { dx, dy });
        GetContextData().WriteUnsigned(bits - 2, 4, false);
        bool generalLine = dx != 0 && dy != 0;
        bool verticalLine = dx == 0;
        GetContextData().WriteBit(generalLine, false);
        if (!generalLine)
        {
            GetContextData().WriteBit(verticalLine, false);
        }
        if (dx != 0)
        {
            GetContextData().WriteSigned(dx, bits, false);
        }
        if (dy != 0)
        {
            GetContextData().WriteSigned(dy, bits, false);
        }
        currentX += dx;
        currentY += dy;
    }

    public int GetX()
    {
        return currentX;
    }

    public int GetY()
    {
        return currentY;
    }
}
