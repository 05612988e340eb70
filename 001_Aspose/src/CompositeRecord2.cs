/// <summary>
/// Encodes one tag-length-value element whose content is a sequence of child elements: the content
/// length is worked out once at construction, and Append then writes the tag, that length and the
/// children.
/// </summary>
internal sealed class CompositeRecord2 : IAppendable
{
    private readonly int tagClass;
    private readonly int tagNumber;
    private readonly IAppendable[] elements;
    private readonly int contentLength;

    internal CompositeRecord2(int tagClass, int tagNumber, IAppendable[] elements)
    {
        this.tagClass = tagClass;
        this.tagNumber = tagNumber;
        this.elements = elements;
        // Computed only here, so changes to the elements after construction are not reflected in
        // the written length.
        this.contentLength = ArrayConverter.awmw(elements);
    }

    void IAppendable.Append(ArrayConverter converter)
    {
        // Bit 32 is ORed into the class before the tag is written, marking the element as built
        // from children.
        converter.awmt(32 | this.tagClass, this.tagNumber);
        converter.awmt(this.contentLength);
        converter.awmt(this.elements);
    }

    int IAppendable.Length()
    {
        return ArrayConverter.awmw(this.tagNumber, this.contentLength);
    }
}
