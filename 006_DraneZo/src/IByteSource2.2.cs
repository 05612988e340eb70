/// <summary>
/// Hands out its content as a byte array through a single getter.
/// </summary>
internal interface IByteSource2
{
    byte[] GetBytes();
}
