/// <summary>
/// Single-method source that returns its content as a byte array.
/// </summary>
internal interface IByteSource
{
    byte[] GetBytes();
}
