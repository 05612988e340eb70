/// <summary>
/// A record holding an identifier, left and top values, a kind code and two CodeTable bounds. Each
/// is exposed only through a read-only getter.
/// </summary>
internal sealed class StructRecord : RecordBase2
{
    private int identifier;

    private short left;

    private short top;

    private ushort kind;

    private CodeTable firstBounds;

    private CodeTable secondBounds;

    public int GetIdentifier()
    {
        return identifier;
    }

    public short GetLeft()
    {
        return left;
    }

    public short GetTop()
    {
        return top;
    }

    public ushort GetKind()
    {
        return kind;
    }

    public CodeTable GetFirstBounds()
    {
        return firstBounds;
    }

    public CodeTable GetSecondBounds()
    {
        return secondBounds;
    }
}
