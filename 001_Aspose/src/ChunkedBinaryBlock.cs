/// <summary>
/// Serializes a tagged element in BER indefinite-length form. It writes the tag with the
/// constructed bit (32) added to the class, then a length byte of 128, then the nested elements,
/// then two zero end-of-contents bytes. Length() is taken from ArrayConverter.MeasureNestedArray.
/// </summary>
internal sealed class ChunkedBinaryBlock : IAppendable
{
	internal ChunkedBinaryBlock(int tagClass, int tagNumber, IAppendable[] elements)
	{
		this.tagClass = tagClass;
		this.tagNumber = tagNumber;
		this.elements = elements;
	}

	void IAppendable.Append(ArrayConverter writer)
	{
		writer.WriteTagged(32 | this.tagClass, this.tagNumber);
		writer.WriteByte(128);
		writer.WriteElements(this.elements);
		writer.WriteByte(0);
		writer.WriteByte(0);
	}

	int IAppendable.Length()
	{
		return ArrayConverter.MeasureNestedArray(this.tagNumber, this.elements);
	}

	private readonly int tagClass;

	private readonly int tagNumber;

	private readonly IAppendable[] elements;
}
