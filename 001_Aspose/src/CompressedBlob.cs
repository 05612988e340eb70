/// <summary>
/// Holds a byte payload, passing it through ArrayCopier.acrp both when stored and whenever it is
/// read.
/// </summary>
internal sealed class CompressedBlob : DataBase
{
    internal byte[] payload;

    public CompressedBlob(ReaderContext c, byte[] e) : base(true, c)
    {
        payload = ArrayCopier.acrp(e);
    }

    public byte[] CopyPayload()
    {
        return ArrayCopier.acrp(payload);
    }

    public byte[] ReadPayload()
    {
        return CopyPayload();
    }
}
