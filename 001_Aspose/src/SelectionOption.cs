/*
 * Holds one of two alternatives, a collection or a TripleKeyHolder, and encodes it inside a DER
 * sequence under tag 0 for the collection or tag 1 for the key holder.
 */
using System;

internal sealed class SelectionOption : WritableContent
{
	private readonly Asn1Collection collection;

	private readonly TripleKeyHolder keyHolder;

	private SelectionOption(Asn1Collection sequence, bool parsed)
	{
		CellRangeExpression tagged = CellRangeExpression.FromObject(sequence[0]);
		// The Columns() value of the first element picks the branch: 0 reads a collection, 1 reads
		// a TripleKeyHolder, and any other value throws ArgumentException.
		if (tagged.Columns() == 0)
		{
			collection = Asn1Collection.FromStreamOptional(tagged, true);
		}
		else
		{
			if (tagged.Columns() != 1)
			{
				throw new ArgumentException(StringTable.Get(-301960254), StringTable.Get(-301960393));
			}
			keyHolder = TripleKeyHolder.FromSourceStrict(tagged, true);
		}
	}

	public SelectionOption(Asn1Collection collection)
	{
		this.collection = collection ?? throw new ArgumentNullException(StringTable.Get(-301960404));
	}

	public SelectionOption(TripleKeyHolder keyHolder)
	{
		this.keyHolder = keyHolder ?? throw new ArgumentNullException(StringTable.Get(-301960423));
	}

	public static SelectionOption Wrap(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is SelectionOption result)
		{
			return result;
		}
		// Only Wrap goes through the parsing constructor; WrapReader and WrapStrict pass the
		// collection they read straight to the public constructor.
		return new SelectionOption(Asn1Collection.FromObject(value), true);
	}

	public static SelectionOption WrapReader(CellRangeExpression expression, bool isExplicit)
	{
		return new SelectionOption(Asn1Collection.FromStream(expression, isExplicit));
	}

	public static SelectionOption WrapStrict(CellRangeExpression expression, bool isExplicit)
	{
		return new SelectionOption(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public Asn1Collection GetPrimary()
	{
		return collection;
	}

	public TripleKeyHolder GetSecondary()
	{
		return keyHolder;
	}

	public override BinaryObject Open()
	{
		// A null collection means the key holder was set, so it goes under tag 1, matching the tag
		// the parsing constructor expects.
		if (collection == null)
		{
			return new DerSequence(new TaggedObject(1, keyHolder));
		}
		return new DerSequence(new TaggedObject(0, collection));
	}
}
