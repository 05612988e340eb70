/*
 * Wraps an arbitrary .NET object as a script operand with a parent scope and converts it on demand
 * by its System.TypeCode. Resolve maps the value to a boolean, string, number or empty operand
 * through the render context, while IsTruthy, AsDouble and ToString coerce it without a context.
 * Values that are not IConvertible are handled apart, since Convert.GetTypeCode reports them as
 * Object.
 */
using System;


using System.Runtime.CompilerServices;


[Serializable]
internal class ScriptValue : VariableScope
{
	private IVectorMath2 owner;

	protected object value;

	public ScriptValue(object value, ScriptValue parent)
		: base(parent)
	{
		this.value = value;
	}

	public IVectorMath2 GetOwner2()
	{
		return owner;
	}

	public void SetOwner(IVectorMath2 owner)
	{
		this.owner = owner;
	}

	[SpecialName]
	public override string GetLabel()
	{
		return StringDecoder2.GetString(1580727742);
	}

	[SpecialName]
	public override string GetKind()
	{
		return StringDecoder2.GetString(1580443982);
	}

	[SpecialName]
	public override object GetValue()
	{
		return value;
	}

	[SpecialName]
	public override void SetValue(object value)
	{
		this.value = value;
	}

	public override Operand Combine(Operand other)
	{
		return this[other];
	}

	/// <summary>
	/// Uses the identity hash, so the hash stays the same when SetValue replaces the wrapped value.
	/// </summary>
	public override int GetHashCode()
	{
		return RuntimeHelpers.GetHashCode(this);
	}

	internal override Operand Resolve(IRenderContext3 context)
	{
		// Convert.GetTypeCode yields Empty for null, which falls through to the empty operand, and
		// Object for non-IConvertible values, which are resolved by their ToString text.
		switch (Convert.GetTypeCode(GetValue()))
		{
		default:
			goto case System.TypeCode.DBNull;
		case System.TypeCode.Boolean:
			return context.GetStyleSheet().CreateBoolean((bool)GetValue());
		case System.TypeCode.Object:
		case System.TypeCode.Char:
		case System.TypeCode.String:
			return context.GetDomImplementation().CreateString(GetValue().ToString());
		case System.TypeCode.DateTime:
			return context.GetDomImplementation().CreateString(Timestamp3.FormatLocal((DateTime)GetValue()));
		case System.TypeCode.SByte:
		case System.TypeCode.Byte:
		case System.TypeCode.Int16:
		case System.TypeCode.UInt16:
		case System.TypeCode.Int32:
		case System.TypeCode.UInt32:
		case System.TypeCode.Int64:
		case System.TypeCode.UInt64:
		case System.TypeCode.Single:
		case System.TypeCode.Double:
		case System.TypeCode.Decimal:
			// Every numeric type is widened to double first: an Int32 of 5 becomes 5.0, and a
			// large Decimal or UInt64 may lose precision.
			return context.GetTextContent().CreateNumber(Convert.ToDouble(GetValue()));
		case System.TypeCode.DBNull:
			return EmptyValue.Instance;
		}
	}

	public override bool IsTruthy()
	{
		// Any non-null object that is not IConvertible counts as true, so the Object case below
		// only sees IConvertible values that report Object.
		if (GetValue() != null && !IsConvertible())
		{
			return true;
		}
		// A null value reaches the default branch and is treated as false.
		switch (Convert.GetTypeCode(GetValue()))
		{
		default:
			goto case System.TypeCode.DBNull;
		case System.TypeCode.Boolean:
			return (bool)GetValue();
		case System.TypeCode.Char:
		case System.TypeCode.String:
			return StringValue6.HasContent(GetValue().ToString());
		case System.TypeCode.DateTime:
			return NumericLiteral.IsDefinedNumber(Timestamp3.ToUnixMilliseconds((DateTime)GetValue()));
		case System.TypeCode.SByte:
		case System.TypeCode.Byte:
		case System.TypeCode.Int16:
		case System.TypeCode.UInt16:
		case System.TypeCode.Int32:
		case System.TypeCode.UInt32:
		case System.TypeCode.Int64:
		case System.TypeCode.UInt64:
		case System.TypeCode.Single:
		case System.TypeCode.Double:
		case System.TypeCode.Decimal:
			return NumericLiteral.IsDefinedNumber(Convert.ToDouble(GetValue()));
		case System.TypeCode.Object:
			return Convert.ToBoolean(GetValue());
		case System.TypeCode.DBNull:
			return false;
		}
	}

	public override double AsDouble()
	{
		// Null coerces to 0, whereas a non-null object that is not IConvertible gives NaN.
		if (GetValue() == null)
		{
			return 0.0;
		}
		if (!IsConvertible())
		{
			return double.NaN;
		}
		switch (Convert.GetTypeCode(GetValue()))
		{
		case System.TypeCode.Boolean:
			return BooleanValue.ToNumber((bool)GetValue());
		case System.TypeCode.Char:
		case System.TypeCode.String:
			return StringValue6.ParseNumber(GetValue().ToString());
		case System.TypeCode.DateTime:
			return Timestamp3.ToUnixMilliseconds((DateTime)GetValue());
		default:
			return Convert.ToDouble(GetValue());
		}
	}

	public override string ToString()
	{
		// Returns null rather than an empty string; IConvertible values go through
		// Convert.ToString, which formats with the current culture, so a double 1.5 may print with
		// a comma.
		if (value == null)
		{
			return null;
		}
		if (IsConvertible())
		{
			return Convert.ToString(value);
		}
		return value.ToString();
	}

	private bool IsConvertible()
	{
		return value is IConvertible;
	}
}
