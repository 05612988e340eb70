/*
 * Wraps a DER sequence of content items, optionally paired with a second sequence of value
 * references. Open emits both sequences when references are present, otherwise the items alone.
 * The three public constructors differ only in how the item sequence is built and whether
 * references are supplied.
 */
namespace Aspose.Cells;

internal sealed class SequenceWrapper5 : WritableContent
{
	private readonly Asn1Collection items;

	/// <summary>
	/// Set only by the two-array constructor. It may still be null there, which Open checks.
	/// </summary>
	private readonly Asn1Collection references;

	public SequenceWrapper5(ContentItem item)
	{
		items = new DerSequence(item);
	}

	public SequenceWrapper5(ContentItem[] contents)
	{
		WritableContent[] elements = contents;
		items = DerSequence.FromArray(elements);
	}

	public SequenceWrapper5(ContentItem[] contents, ValueReference[] valueReferences)
	{
		WritableContent[] elements = contents;
		items = new DerSequence(elements);
		elements = valueReferences;
		references = DerSequence.FromArrayOrNull(elements);
	}

	public static SequenceWrapper5 FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is SequenceWrapper5 result)
		{
			return result;
		}
		return new SequenceWrapper5(Asn1Collection.FromObject(value));
	}

	public static SequenceWrapper5 FromLoader(CellRangeExpression source, bool explicitTag)
	{
		return new SequenceWrapper5(Asn1Collection.FromStream(source, explicitTag));
	}

	public static SequenceWrapper5 FromCodec(CellRangeExpression source, bool explicitTag)
	{
		return new SequenceWrapper5(Asn1Collection.FromStreamOptional(source, explicitTag));
	}

	public override BinaryObject Open()
	{
		// References present yields a two-part result; otherwise only the item sequence is
		// wrapped.
		if (references != null)
		{
			return DerSequence.FromPair(items, references);
		}
		return DerSequence.FromSingle(items);
	}
}
