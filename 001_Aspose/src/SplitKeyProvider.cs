/*
 * Presents two Content parts as one. GetBlob joins the first part's blob with the second's,
 * SetBlob splits a blob at splitIndex between them, and a KeyCombiner merges the two encoders.
 */
using System;

internal sealed class SplitKeyProvider : Content
{
    private readonly KeyCombiner combiner;
    private readonly Content first;
    private readonly Content second;
    private readonly int splitIndex;

    public SplitKeyProvider(KeyCombiner combiner, Content first, Content second, int splitIndex)
    {
        this.combiner = combiner ?? throw new ArgumentNullException(StringTable.xjd(-301651461));
        this.first = first ?? throw new ArgumentNullException(StringTable.xjd(-301651472));
        this.second = second ?? throw new ArgumentNullException(StringTable.xjd(-301651475));
        this.splitIndex = splitIndex;
    }

    public byte[] GetBlob()
    {
        byte[] head = this.first.GetBlob();
        byte[] tail = this.second.GetBlob();
        return ArrayCopier.acrt(head, tail);
    }

    public void SetBlob(byte[] blob)
    {
        // A blob shorter than splitIndex is rejected; a blob exactly splitIndex long leaves the
        // second part an empty range.
        if (blob.Length < this.splitIndex)
        {
            throw new ArgumentException(StringTable.xjd(-301651494), StringTable.xjd(-301651510));
        }
        // For a 10-byte blob with splitIndex 4, the first part gets the range 0 to 4 and the
        // second gets 4 to 10.
        this.first.SetBlob(ArrayCopier.acrq(blob, 0, this.splitIndex));
        this.second.SetBlob(ArrayCopier.acrq(blob, this.splitIndex, blob.Length));
    }

    public Decoder Encoder()
    {
        Decoder head = this.first.Encoder();
        Decoder tail = this.second.Encoder();
        return this.combiner.lmm(head, tail);
    }
}
