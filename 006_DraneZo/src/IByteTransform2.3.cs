/// <summary>
/// Transforms a byte array into a byte array result, guided by untyped argument objects.
/// </summary>
internal interface IByteTransform2
{
    byte[] Transform(byte[] data, object[] args);
}
