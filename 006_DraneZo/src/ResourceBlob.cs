/// <summary>
/// Sealed pair of a buj source and a byte array.
/// </summary>
internal sealed class ResourceBlob
{
    public buj Source;

    public byte[] Data;
}
