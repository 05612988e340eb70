/// <summary>
/// Turns a byte array into a digest byte array.
/// </summary>
internal interface IDigestProvider
{
    byte[] ComputeDigest(byte[] data);
}
