/// <summary>
/// Holds compressed bytes in a single public, mutable Data array.
/// </summary>
internal sealed class CompressedBlob
{
    public byte[] Data;
}
