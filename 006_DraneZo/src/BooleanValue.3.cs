/*
 * Wraps a boolean as an operand with value equality. The shared True and False instances and the
 * cached boxed objects let callers reuse values instead of allocating a new one each time.
 */
using System;

internal sealed class BooleanValue : OperandSource, System.IEquatable<BooleanValue>
{
	internal readonly bool value;

	public BooleanValue(bool value)
		: base(JsValueKind.Boolean)
	{
		this.value = value;
	}

	public static readonly BooleanValue False = new BooleanValue(false);

	public static readonly BooleanValue True = new BooleanValue(true);

	internal static readonly object TrueObject = true;

	internal static readonly object FalseObject = false;

	public override object GetValueObject()
	{
		if (!value)
		{
			return FalseObject;
		}
		return TrueObject;
	}

	public override string ToString()
	{
		if (!value)
		{
			return StringDecoder.cnxq(-1297744710);
		}
		return StringDecoder.cnxq(-1297796705);
	}

	public override bool __n11afec5b18244bf7e6968afe(OperandSource operand)
	{
		BooleanValue other = operand as BooleanValue;
		if (other != null)
		{
			return Equals(other);
		}
		// A non-boolean operand compares false whenever qmo.eokb accepts it; otherwise the base
		// comparison decides.
		return !qmo.eokb(operand) && base.__n11afec5b18244bf7e6968afe(operand);
	}

	public override bool Equals(OperandSource operand)
	{
		BooleanValue other = operand as BooleanValue;
		// Any operand that is not a BooleanValue becomes null here and so compares unequal.
		return Equals(other);
	}

	public bool Equals(BooleanValue other)
	{
		if ((object)this == other)
		{
			return true;
		}
		if ((object)other == null)
		{
			return false;
		}
		return value == other.value;
	}

	public override int GetHashCode()
	{
		return value.GetHashCode();
	}
}
