/*
 * Wraps an Asn1Collection as writable content, and Open returns that collection. GetInstance
 * returns null for null, reuses an existing wrapper, and otherwise converts through
 * Asn1Collection.FromObject. The CellRangeExpression factories pass isExplicit through, to
 * FromStream or, in WrapAlternate, to FromStreamOptional.
 */
namespace Aspose.Cells;
internal sealed class FormulaWrapper : WritableContent
{
	private readonly Asn1Collection collection;

	private FormulaWrapper(Asn1Collection collection)
	{
		this.collection = collection;
	}

	public FormulaWrapper(DrawingPartWrapper part)
	{
		// The part becomes the single member of a new DerSequence.
		collection = new DerSequence((WritableContent)part);
	}

	public static FormulaWrapper GetInstance(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		FormulaWrapper wrapper = obj as FormulaWrapper;
		if (wrapper != null)
		{
			return wrapper;
		}
		return new FormulaWrapper(Asn1Collection.FromObject(obj));
	}

	public static FormulaWrapper GetInstance(CellRangeExpression expression, bool isExplicit)
	{
		return new FormulaWrapper(Asn1Collection.FromStream(expression, isExplicit));
	}

	public static FormulaWrapper WrapAlternate(CellRangeExpression expression, bool isExplicit)
	{
		return new FormulaWrapper(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public override BinaryObject Open()
	{
		return collection;
	}
}
