/*
 * Wraps an Asn1Collection of encodable items, built from an array, an enumerable, a read-only
 * collection, an arbitrary object or a CellRangeExpression. Open re-emits those items as a DER
 * sequence.
 */
using System;
using System.Collections.Generic;

internal sealed partial class MultiSourceChoice : WritableContent
{
	public MultiSourceChoice(params EncodableItem[] items)
	{
		// Array covariance lets the EncodableItem array pass as WritableContent[] without copying.
		WritableContent[] contents = items;
		this.items = DerSequence.FromItems(contents);
	}

	public MultiSourceChoice(IEnumerable<EncodableItem> items)
	{
		if (items == null)
		{
			throw new ArgumentNullException(StringTable.Get(-301958069));
		}
		this.items = DerSequence.FromItems(Asn1Vector.FromEnumerable(items));
	}

	public MultiSourceChoice(IReadOnlyCollection<EncodableItem> items)
	{
		if (items == null)
		{
			throw new ArgumentNullException(StringTable.Get(-301958080));
		}
		// IReadOnlyCollection is covariant, so this cast is a plain reference conversion.
		this.items = DerSequence.FromItems((IReadOnlyCollection<WritableContent>)items);
	}

	/// <summary>
	/// Returns null for null input and the same instance when the value already is a
	/// MultiSourceChoice; anything else is parsed through Asn1Collection.FromObject.
	/// </summary>
	public static MultiSourceChoice FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		MultiSourceChoice choice = value as MultiSourceChoice;
		if (choice != null)
		{
			return choice;
		}
		return new MultiSourceChoice(Asn1Collection.FromObject(value));
	}

	public static MultiSourceChoice FromCodec(CellRangeExpression expression, bool explicitly)
	{
		return new MultiSourceChoice(Asn1Collection.FromStream(expression, explicitly));
	}

	public static MultiSourceChoice FromCodecStrict(CellRangeExpression expression, bool explicitly)
	{
		return new MultiSourceChoice(Asn1Collection.FromStreamOptional(expression, explicitly));
	}

	public override BinaryObject Open()
	{
		return DerSequence.FromItems((WritableContent)this.items);
	}

	private readonly Asn1Collection items;
}
