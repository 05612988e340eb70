/// <summary>
/// Sealed holder for one public byte array, which stays null until something assigns it.
/// </summary>
sealed class BinaryBlob
{
    public byte[] Data;
}
