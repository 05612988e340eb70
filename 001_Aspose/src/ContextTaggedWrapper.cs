/// <summary>
/// Wraps a byte source, signed content or block in a TaggedObject with flag false and tag 0, 1 or 2
/// respectively, inside an ElementGroup under RecordCode.TaggedContext.
/// </summary>
internal sealed class ContextTaggedWrapper : FilterFactory
{
	public ContextTaggedWrapper(ByteStreamSource source) : base(RecordCode.TaggedContext, new ElementGroup(new TaggedObject(false, 0, source)))
	{
	}

	public ContextTaggedWrapper(SignedContent content) : base(RecordCode.TaggedContext, new ElementGroup(new TaggedObject(false, 1, content)))
	{
	}

	public ContextTaggedWrapper(BodyBlock block) : base(RecordCode.TaggedContext, new ElementGroup(new TaggedObject(false, 2, block)))
	{
	}
}
