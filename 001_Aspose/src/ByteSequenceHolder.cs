/// <summary>
/// Stores the given bytes through ArrayCopier.CopyOf, passing false and the context to the base,
/// and returns them through the same call on each read.
/// </summary>
internal sealed class ByteSequenceHolder : DataBase
{
    internal byte[] data;

    public ByteSequenceHolder(ReaderContext context, byte[] bytes) : base(false, context)
    {
        data = ArrayCopier.CopyOf(bytes);
    }

    public byte[] GetBytes()
    {
        return ArrayCopier.CopyOf(data);
    }

    public byte[] GetBytesCopy()
    {
        return GetBytes();
    }
}
