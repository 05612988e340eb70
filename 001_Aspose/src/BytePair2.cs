/// <summary>
/// Holds two byte arrays; the constructor keeps the passed references rather than copies.
/// </summary>
internal sealed class BytePair2
{
    internal byte[] FirstBytes;

    internal byte[] SecondBytes;

    internal BytePair2(byte[] first, byte[] second)
    {
        FirstBytes = first;
        SecondBytes = second;
    }
}
