/// <summary>
/// Holds an id, two short coordinates, unsigned flags and two slv values. This class only exposes
/// them through getters and assigns none of them itself.
/// </summary>
internal sealed class RangeInfo : huc
{
    private int id;
    private short startX;
    private short startY;
    private ushort flags;
    private slv start;
    private slv end;

    public int GetId()
    {
        return id;
    }

    public short GetStartX()
    {
        return startX;
    }

    public short GetStartY()
    {
        return startY;
    }

    public ushort GetFlags()
    {
        return flags;
    }

    public slv GetStart()
    {
        return start;
    }

    public slv GetEnd()
    {
        return end;
    }
}
