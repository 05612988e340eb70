/// <summary>
/// Holds a jagged byte array whose inner arrays may differ in length; it starts null.
/// </summary>
internal sealed class ChunkBuffer
{
    internal byte[][] chunks;
}
