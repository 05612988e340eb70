/// <summary>
/// Supplies a byte array through a single parameterless GetBytes call.
/// </summary>
internal interface IByteProvider
{
    byte[] GetBytes();
}
