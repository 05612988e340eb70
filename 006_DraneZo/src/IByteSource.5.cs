/// <summary>
/// Yields content as a byte array through a single parameterless call.
/// </summary>
internal interface IByteSource
{
    byte[] GetBytes();
}
