/*
 * Holds an optional first locator and a required second one, rejecting a null second, and encodes
 * them as a DER sequence that includes the first only when it is set.
 */
using System;

internal sealed partial class TypeChecker : WritableContent
{
	private readonly Locator first;

	private readonly Locator second;

	public TypeChecker(Locator first, Locator second)
	{
		this.first = first;
		this.second = second ?? throw new ArgumentNullException(StringTable.Get(-301731069));
	}

	public static TypeChecker Wrap(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is TypeChecker result)
		{
			return result;
		}
		// Wrap returns null for null, returns an existing instance as is, and converts anything
		// else through Asn1Collection.
		return new TypeChecker(Asn1Collection.FromObject(value));
	}

	public static TypeChecker WrapReader(CellRangeExpression expression, bool isExplicit)
	{
		// WrapReader reads through FromStreamOptional.
		return new TypeChecker(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public Locator GetFirst()
	{
		return first;
	}

	public Locator GetSecond()
	{
		return second;
	}

	public override BinaryObject Open()
	{
		if (first != null)
		{
			return new DerSequence(first, second);
		}
		return new DerSequence(second);
	}
}
