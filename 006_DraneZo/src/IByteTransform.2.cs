/// <summary>
/// Maps one byte array to another through a single Transform call.
/// </summary>
internal interface IByteTransform
{
    byte[] Transform(byte[] data);
}
