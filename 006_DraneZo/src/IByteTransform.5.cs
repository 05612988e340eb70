/// <summary>
/// Turns one byte array into another byte array.
/// </summary>
internal interface IByteTransform
{
    byte[] Transform(byte[] data);
}
