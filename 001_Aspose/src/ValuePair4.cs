/*
 * Holds two required object identifiers and an optional third, and encodes them as a DER sequence
 * of two or three elements. Instances come from the constructors or from static helpers that read
 * an ASN.1 collection from an object or a cell reference.
 */
using System;

internal sealed partial class ValuePair4 : WritableContent
{
	private readonly ObjectIdentifier first;

	private readonly ObjectIdentifier second;

	private readonly ObjectIdentifier third;

	public ValuePair4(ObjectIdentifier time0, ObjectIdentifier time1)
		: this(time0, time1, null)
	{
	}

	public ValuePair4(ObjectIdentifier time0, ObjectIdentifier time1, ObjectIdentifier time2)
	{
		// A null first or second identifier throws ArgumentNullException. Only the third may be
		// null.
		first = time0 ?? throw new ArgumentNullException(StringTable.GetString(-301964560));
		second = time1 ?? throw new ArgumentNullException(StringTable.GetString(-301964563));
		third = time2;
	}

	/// <summary>
	/// Null gives null, and an existing ValuePair4 comes back as the same instance. Anything else
	/// is read as a collection first.
	/// </summary>
	public static ValuePair4 FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is ValuePair4 result)
		{
			return result;
		}
		return new ValuePair4(Asn1Collection.FromObject(obj));
	}

	public static ValuePair4 FromReference(CellRangeExpression reference, bool isExplicit)
	{
		return new ValuePair4(Asn1Collection.FromStream(reference, isExplicit));
	}

	public static ValuePair4 FromReferenceAlt(CellRangeExpression reference, bool isExplicit)
	{
		return new ValuePair4(Asn1Collection.FromStreamOptional(reference, isExplicit));
	}

	public ObjectIdentifier GetLeft()
	{
		return first;
	}

	public ObjectIdentifier GetRight()
	{
		return second;
	}

	public ObjectIdentifier GetExtra()
	{
		return third;
	}

	/// <summary>
	/// A null third is left out, so two identifiers encode as a two-element sequence.
	/// </summary>
	public override BinaryObject Open()
	{
		if (third != null)
		{
			return new DerSequence(new WritableContent[3] { first, second, third });
		}
		return new DerSequence(first, second);
	}
}
