/// <summary>
/// Wraps content as a tagged value. Append writes the header 32 | flags with the tag number, then
/// the content length captured at construction, then the content itself.
/// </summary>
internal sealed class TaggedValueWriter : IAppendable
{
	private readonly int tagFlags;

	private readonly int tagNumber;

	private readonly IAppendable content;

	private readonly int contentLength;

	internal TaggedValueWriter(int flags, int tag, IAppendable value)
	{
		tagFlags = flags;
		tagNumber = tag;
		content = value;
		contentLength = value.Length();
	}

	void IAppendable.Append(ArrayConverter output)
	{
		output.awmt(32 | tagFlags, tagNumber);
		output.awmt(contentLength);
		content.Append(output);
	}

	int IAppendable.Length()
	{
		return ArrayConverter.awmw(tagNumber, contentLength);
	}
}
