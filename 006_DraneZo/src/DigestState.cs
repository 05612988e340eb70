/// <summary>
/// Holds plain mutable fields: two count words, four uint registers, four three-element uint
/// buffers and an array of TableHeader blocks. The constructor sets every number and buffer entry
/// to zero and leaves Blocks null until it is assigned.
/// </summary>
internal sealed class DigestState
{
    public uint BitCountLow;

    public uint BitCountHigh;

    public uint RegisterA;

    public uint RegisterB;

    public uint RegisterC;

    public uint RegisterD;

    public uint[] WorkBufferA;

    public uint[] WorkBufferB;

    public uint[] WorkBufferC;

    public uint[] WorkBufferD;

    public TableHeader[] Blocks;

    public DigestState()
    {
        WorkBufferA = new uint[] { 0, 0, 0 };
        WorkBufferB = new uint[] { 0, 0, 0 };
        WorkBufferC = new uint[] { 0, 0, 0 };
        WorkBufferD = new uint[3];
        BitCountLow = 0u;
        BitCountHigh = 0u;
        RegisterA = RegisterB = RegisterC = RegisterD = 0u;
        Blocks = null;
    }
}
