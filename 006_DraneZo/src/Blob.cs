/// <summary>
/// Mutable wrapper around a single byte array, which stays null until it is assigned.
/// </summary>
internal sealed class Blob
{
    public byte[] Data;
}
