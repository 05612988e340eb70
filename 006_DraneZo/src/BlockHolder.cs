/// <summary>
/// Mutable holder of an nmc array, an aadg header and an int count.
/// </summary>
internal sealed class BlockHolder
{
    public nmc[] blocks;
    public aadg header;
    public int count;
}
