internal sealed partial class TaggedPair
	: WritableContent
{
	private readonly ElementCollection3 first;
	private readonly Asn1Collection sequence;
	private readonly int tag;

	/// <summary>
	/// Null gives null and an existing TaggedPair is returned as is; anything else is read as an
	/// Asn1Collection and handed to the constructor.
	/// </summary>
	public static TaggedPair FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}

		TaggedPair pair = obj as TaggedPair;
		if (pair != null)
		{
			return pair;
		}

		return new TaggedPair(Asn1Collection.FromObject(obj));
	}

	public static TaggedPair FromTagged(CellRangeExpression obj, bool explicitly)
	{
		return new TaggedPair(Asn1Collection.FromStream(obj, explicitly));
	}

	/// <summary>
	/// Same as FromTagged except that the collection is read with FromStreamOptional.
	/// </summary>
	public static TaggedPair FromTaggedImplicit(CellRangeExpression obj, bool explicitly)
	{
		return new TaggedPair(Asn1Collection.FromStreamOptional(obj, explicitly));
	}

	public ElementCollection3 GetFirst()
	{
		return first;
	}

	public int GetTag()
	{
		return tag;
	}

	public override BinaryObject Open()
	{
		// Capacity 2 matches the two elements added: first with the arguments false and 0, then
		// sequence; this order is the encoded order.
		Asn1Vector vector = new Asn1Vector(2);
		vector.aguv(false, 0, first);
		vector.aguv(sequence);
		return new DerSequence(vector);
	}
}
