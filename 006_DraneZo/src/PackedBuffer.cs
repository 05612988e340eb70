/// <summary>
/// Mutable struct pairing an int array with a long size that is stored independently of the array's
/// length.
/// </summary>
internal struct PackedBuffer
{
    public int[] Data;
    public long Size;
}
