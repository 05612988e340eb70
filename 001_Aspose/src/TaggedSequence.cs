internal sealed partial class TaggedSequence : WritableContent
{
	private readonly Asn1Collection content;

	private readonly Asn1Collection firstTagged;

	private readonly Asn1Collection secondTagged;

	/// <summary>
	/// Returns null for null and the same instance for a TaggedSequence. Any other source is
	/// wrapped around what Asn1Collection.FromObject builds from it.
	/// </summary>
	public static TaggedSequence FromObject(object source)
	{
		if (source == null)
		{
			return null;
		}
		TaggedSequence sequence = source as TaggedSequence;
		if (sequence != null)
		{
			return sequence;
		}
		return new TaggedSequence(Asn1Collection.FromObject(source));
	}

	/// <summary>
	/// FromSource and FromRawSource differ only in reading through FromStream or
	/// FromStreamOptional. explicitly is passed through unchanged.
	/// </summary>
	public static TaggedSequence FromSource(CellRangeExpression source, bool explicitly)
	{
		return new TaggedSequence(Asn1Collection.FromStream(source, explicitly));
	}

	public static TaggedSequence FromRawSource(CellRangeExpression source, bool explicitly)
	{
		return new TaggedSequence(Asn1Collection.FromStreamOptional(source, explicitly));
	}

	/// <summary>
	/// Encodes content first, then firstTagged and secondTagged with the numbers 0 and 1, as one
	/// DerSequence.
	/// </summary>
	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(3);
		vector.aguv(content);
		vector.aguv(true, 0, firstTagged);
		vector.aguv(true, 1, secondTagged);
		return new DerSequence(vector);
	}
}
