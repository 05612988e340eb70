/*
 * Wraps an Asn1Collection so it can be written as content, and Open hands the collection back.
 * Create returns null for null input, passes an existing NodeWrapper through unchanged, and
 * converts anything else with Asn1Collection.FromObject.
 */
#nullable disable
internal sealed class NodeWrapper : WritableContent
{
	private readonly Asn1Collection collection;

	private NodeWrapper(Asn1Collection sequence)
	{
		collection = sequence;
	}

	public NodeWrapper(EncodableItem[] elements)
	{
		WritableContent[] elms = elements;
		collection = DerSequence.FromElements(elms);
	}

	public static NodeWrapper Create(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is NodeWrapper result)
		{
			return result;
		}
		return new NodeWrapper(Asn1Collection.FromObject(obj));
	}

	public static NodeWrapper Create(CellRangeExpression obj, bool isExplicit)
	{
		return new NodeWrapper(Asn1Collection.FromStream(obj, isExplicit));
	}

	public static NodeWrapper CreateInverted(CellRangeExpression obj, bool isExplicit)
	{
		return new NodeWrapper(Asn1Collection.FromStreamOptional(obj, isExplicit));
	}

	public override BinaryObject Open()
	{
		return collection;
	}
}
