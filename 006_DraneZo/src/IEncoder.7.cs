/// <summary>
/// Encodes a Destination into a byte array.
/// </summary>
internal interface IEncoder
{
    byte[] Encode(Destination destination);
}
