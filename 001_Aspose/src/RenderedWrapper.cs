/// <summary>
/// Holds one Asn1Collection and returns it from Open. The constructors and factories differ only in
/// how that collection is obtained: given directly, built as a DerSequence around a node, or
/// converted from an object or an expression.
/// </summary>
internal sealed class RenderedWrapper : WritableContent
{
	private readonly Asn1Collection start;

	private RenderedWrapper(Asn1Collection collection)
	{
		start = collection;
	}

	public RenderedWrapper(NodeWrapper node)
	{
		start = new DerSequence((WritableContent)node);
	}

	public RenderedWrapper(AsnElement[] items) : this(new NodeWrapper(items))
	{
	}

	public static RenderedWrapper Wrap(object obj)
	{
		// Null stays null, and an existing wrapper is returned as is rather than wrapped again.
		if (obj == null)
		{
			return null;
		}
		if (obj is RenderedWrapper)
		{
			return (RenderedWrapper)obj;
		}
		return new RenderedWrapper(Asn1Collection.FromObject(obj));
	}

	public static RenderedWrapper WrapWithFlag(CellRangeExpression expression, bool explicitly)
	{
		return new RenderedWrapper(Asn1Collection.FromStream(expression, explicitly));
	}

	public static RenderedWrapper WrapAlternate(CellRangeExpression expression, bool explicitly)
	{
		return new RenderedWrapper(Asn1Collection.FromStreamOptional(expression, explicitly));
	}

	public override BinaryObject Open()
	{
		return start;
	}
}
