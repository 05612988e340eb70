/*
 * Holds one value of four kinds, int, bool, double or validator, tagged by kind so that readers
 * can check or convert it. Ints and doubles convert into each other, while bool and validator
 * values come back only for their own kind; any mismatch throws ArgumentException. Implicit
 * conversions build a value from each kind, and explicit conversions read it back, throwing on
 * null.
 */
using System;

internal sealed class VariantValue
{
	private int intValue;

	private bool boolValue;

	private double doubleValue;

	private ValueValidator2 validatorValue;

	/// <summary>
	/// Set once by the constructor. Only the field that matches the tag holds data; the other
	/// fields keep their defaults.
	/// </summary>
	private oef kind;

	public VariantValue(bool value)
	{
		boolValue = value;
		kind = oef.Bool;
	}

	public VariantValue(int value)
	{
		intValue = value;
		kind = oef.Int;
	}

	public VariantValue(double value)
	{
		doubleValue = value;
		kind = oef.Double;
	}

	public VariantValue(ValueValidator2 value)
	{
		validatorValue = value;
		kind = oef.Validator;
	}

	public oef Kind()
	{
		return kind;
	}

	public bool IsDouble()
	{
		return kind == oef.Double;
	}

	public bool IsInt()
	{
		return kind == oef.Int;
	}

	public bool IsCyf()
	{
		return kind == oef.Validator;
	}

	public bool AsBool()
	{
		if (kind == oef.Bool) {
			return boolValue;
		}

		throw new ArgumentException(StringTable5.Lookup(-844116921));
	}

	public int AsInt()
	{
		if (kind == oef.Int) {
			return intValue;
		}

		if (kind == oef.Double) {
			// The cast truncates toward zero, e.g. 2.9 gives 2 and -2.9 gives -2.
			return (int)doubleValue;
		}

		throw new ArgumentException(StringTable5.Lookup(-844116921));
	}

	public double AsDouble()
	{
		if (kind == oef.Int) {
			return intValue;
		}

		if (kind == oef.Double) {
			return doubleValue;
		}

		throw new ArgumentException(StringTable5.Lookup(-844116921));
	}

	public ValueValidator2 AsCyf()
	{
		if (kind == oef.Validator) {
			return validatorValue;
		}

		throw new ArgumentException(StringTable5.Lookup(-844116921));
	}

	public static explicit operator bool(VariantValue value)
	{
		if (value == null) {
			throw new ArgumentException(StringTable5.Lookup(-844755475));
		}

		return value.AsBool();
	}

	public static explicit operator int(VariantValue value)
	{
		if (value == null) {
			throw new ArgumentException(StringTable5.Lookup(-844755475));
		}

		return value.AsInt();
	}

	public static explicit operator double(VariantValue value)
	{
		if (value == null) {
			throw new ArgumentException(StringTable5.Lookup(-844755475));
		}

		return value.AsDouble();
	}

	public static explicit operator ValueValidator2(VariantValue value)
	{
		if (value == null) {
			throw new ArgumentException(StringTable5.Lookup(-844755475));
		}

		return value.AsCyf();
	}

	public static explicit operator TextTemplate(VariantValue value)
	{
		if (value == null) {
			throw new ArgumentException(StringTable5.Lookup(-844755475));
		}

		// Reads the validator and casts it; a validator that is not a TextTemplate makes the cast
		// throw InvalidCastException.
		return (TextTemplate)value.AsCyf();
	}

	public static implicit operator VariantValue(bool value)
	{
		return new VariantValue(value);
	}

	public static implicit operator VariantValue(int value)
	{
		return new VariantValue(value);
	}

	public static implicit operator VariantValue(double value)
	{
		return new VariantValue(value);
	}

	public static implicit operator VariantValue(ValueValidator2 value)
	{
		return new VariantValue(value);
	}

	public bool ValueEquals(VariantValue other)
	{
		// Different kinds never compare equal, so int 2 and double 2.0 are unequal even though
		// AsDouble returns 2 for both.
		if (kind != other.kind) {
			return false;
		}

		switch (kind) {
		case oef.Int:
			return intValue == other.intValue;
		case oef.Bool:
			return boolValue == other.boolValue;
		case oef.Double:
			// Exact double equality, so NaN never equals NaN.
			return doubleValue == other.doubleValue;
		case oef.Validator:
			return validatorValue.Equals(other.validatorValue);
		}

		return false;
	}
}
