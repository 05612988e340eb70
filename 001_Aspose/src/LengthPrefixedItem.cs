/// <summary>
/// Wraps another appendable in a BER constructed tag in indefinite-length form: the tag, a length
/// byte of 0x80, the inner content, then two zero end-of-contents bytes.
/// </summary>
internal sealed class LengthPrefixedItem : IAppendable
{
    private readonly int tagClass;
    private readonly int tagNumber;
    private readonly IAppendable inner;
    internal LengthPrefixedItem(int num, int num2, IAppendable item)
    {
        this.tagClass = num;
        this.tagNumber = num2;
        this.inner = item;
    }
    void IAppendable.Append(ArrayConverter writer)
    {
        // OR-ing 32 sets the constructed bit on the caller's tag class.
        writer.WriteTagged(32 | this.tagClass, this.tagNumber);
        writer.WriteByte(128);
        this.inner.Append(writer);
        writer.WriteByte(0);
        writer.WriteByte(0);
    }
    int IAppendable.Length()
    {
        // Length comes from ArrayConverter.MeasureNested, given the tag number and the inner item.
        return ArrayConverter.MeasureNested(this.tagNumber, this.inner);
    }
}
