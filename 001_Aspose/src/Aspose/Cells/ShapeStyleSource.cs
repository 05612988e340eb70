/*
 * Wraps one ASN.1 collection, built as a DER sequence from ConnectorPair items or read from an
 * object or a stream, and Open returns that same collection. FromObject returns null for null and
 * passes an existing instance through.
 */
namespace Aspose.Cells;

internal sealed class ShapeStyleSource : WritableContent
{
	private readonly Asn1Collection sequence;

	private ShapeStyleSource(Asn1Collection source)
	{
		sequence = source;
	}

	public ShapeStyleSource(ConnectorPair[] items)
	{
		sequence = DerSequence.FromElements(items);
	}

	public static ShapeStyleSource FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is ShapeStyleSource result)
		{
			return result;
		}
		return new ShapeStyleSource(Asn1Collection.FromObject(value));
	}

	public static ShapeStyleSource FromSource(CellRangeExpression expression, bool explicitly)
	{
		return new ShapeStyleSource(Asn1Collection.FromStream(expression, explicitly));
	}

	public static ShapeStyleSource FromBinary(CellRangeExpression expression, bool explicitly)
	{
		return new ShapeStyleSource(Asn1Collection.FromStreamOptional(expression, explicitly));
	}

	public override BinaryObject Open()
	{
		return sequence;
	}
}
