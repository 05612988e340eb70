/// <summary>
/// Holds key bytes for a cipher variant: the constructor stores a copy, and both getters return a
/// new copy each time.
/// </summary>
internal sealed class EncodedBlob : CipherKeyBase
{
    public readonly byte[] keyData;
    public EncodedBlob(CipherVariant variant, byte[] data) : base(false, variant)
    {
        keyData = ArrayCopier.Copy(data);
    }

    public byte[] GetDecodedData()
    {
        return ArrayCopier.Copy(keyData);
    }

    public byte[] GetRawData()
    {
        return ArrayCopier.Copy(keyData);
    }
}
