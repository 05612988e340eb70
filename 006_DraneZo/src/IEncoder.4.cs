/// <summary>
/// Encodes a twa value into a byte array through one method.
/// </summary>
internal interface IEncoder
{
    byte[] Encode(twa p0);
}
