/// <summary>
/// Stream provider that can also return its content directly as a byte array.
/// </summary>
internal interface IByteSource2 : IStreamProvider3
{
    byte[] GetBytes();
}
