/// <summary>
/// Immutable pair of an encoded data block and an encryption header, compared by value on both
/// members. The hash combines the two member hashes as 31 * h(first) + h(second), which agrees with
/// Equals. GetPairedSecond and GetSecond return the same header, and GetFirstCopy returns the same
/// block reference as GetFirst. Payload chains the block's payload and the header's bytes through a
/// HashBuilder and returns its aujm() result, so both members must be non-null at that point.
/// </summary>
internal sealed class KeyPair : IPayloadHolder
{
    private readonly EncodedDataBlock first;
    private readonly EncryptionHeader2 second;

    public KeyPair(EncodedDataBlock formats, EncryptionHeader2 values)
    {
        first = formats;
        second = values;
    }

    public EncryptionHeader2 GetPairedSecond()
    {
        return second;
    }

    public EncodedDataBlock GetFirst()
    {
        return first;
    }

    public EncryptionHeader2 GetSecond()
    {
        return second;
    }

    public EncodedDataBlock GetFirstCopy()
    {
        return first;
    }

    public override bool Equals(object o)
    {
        if (this == o)
        {
            return true;
        }

        if (!(o is KeyPair tr))
        {
            return false;
        }

        if (!object.Equals(first, tr.first))
        {
            return false;
        }

        return object.Equals(second, tr.second);
    }

    public override int GetHashCode()
    {
        int num = LazyHelpers.HashOrZero(first);
        num = 31 * num + LazyHelpers.HashOrZero(second);
        return num;
    }

    public byte[] Payload()
    {
        return HashBuilder.aujl().aujl(first.Payload()).aujl(second.ToBytes())
            .aujm();
    }
}
