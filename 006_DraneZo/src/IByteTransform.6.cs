/// <summary>
/// Single-method contract that maps an input byte array to an output byte array.
/// </summary>
internal interface IByteTransform
{
    byte[] Transform(byte[] p0);
}
