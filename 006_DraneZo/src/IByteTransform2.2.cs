/// <summary>
/// One-method contract mapping an input byte array to an output byte array.
/// </summary>
internal interface IByteTransform2
{
    byte[] Transform(byte[] p0);
}
