/// <summary>
/// Plain holder that pairs a wqf algorithm value with a raw key byte array.
/// </summary>
internal sealed class EncryptionData
{
    public wqf Algorithm;
    public byte[] KeyBytes;
}
