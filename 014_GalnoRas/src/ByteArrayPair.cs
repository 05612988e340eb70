/// <summary>
/// Holds two byte arrays side by side, stored as given without copying.
/// </summary>
internal sealed class ByteArrayPair
{
    internal byte[] FirstBytes;

    internal byte[] SecondBytes;

    internal ByteArrayPair(byte[] firstBytes, byte[] secondBytes)
    {
        FirstBytes = firstBytes;
        SecondBytes = secondBytes;
    }
}
