internal sealed partial class TaggedPairSequence : WritableContent
{
	private readonly ByteBuffer7 firstItem;
	private readonly ValueItem secondItem;
	private readonly Asn1Collection additionalItems;

	public TaggedPairSequence(ByteBuffer7 first, ValueItem second, ProtectionSettings[] extraItems)
	{
		firstItem = first;
		secondItem = second;
		// Array covariance lets the ProtectionSettings array stand in as WritableContent items, so
		// all extras are kept as one sequence.
		WritableContent[] items = extraItems;
		additionalItems = DerSequence.FromItems(items);
	}

	public static TaggedPairSequence Create(object source)
	{
		if (source == null)
		{
			return null;
		}
		TaggedPairSequence existing = source as TaggedPairSequence;
		if (existing != null)
		{
			// An existing instance is returned as the same object.
			return existing;
		}
		// Any other non-null value is turned into a collection and handed to the collection-based
		// constructor.
		return new TaggedPairSequence(Asn1Collection.FromObject(source));
	}

	public static TaggedPairSequence Create(CellRangeExpression source, bool explicitTag)
	{
		return new TaggedPairSequence(Asn1Collection.FromStream(source, explicitTag));
	}

	public static TaggedPairSequence CreateAlternate(CellRangeExpression source, bool explicitTag)
	{
		// Unlike Create, this reads through the optional variant of the collection reader.
		return new TaggedPairSequence(Asn1Collection.FromStreamOptional(source, explicitTag));
	}

	public ByteBuffer7 GetFirstItem()
	{
		return firstItem;
	}

	public ValueItem GetSecondItem()
	{
		return secondItem;
	}

	public override BinaryObject Open()
	{
		// Capacity 3 matches the three entries added below.
		Asn1Vector vector = new Asn1Vector(3);
		// The first two parts carry tags 0 and 1, in that order.
		vector.Add(true, 0, firstItem);
		vector.Add(true, 1, secondItem);
		// The extra items follow untagged as one nested sequence.
		vector.Add(additionalItems);
		return new DerSequence(vector);
	}
}
