/// <summary>
/// Supplies its content as a byte array through GetBytes.
/// </summary>
internal interface IByteProvider
{
    byte[] GetBytes();
}
