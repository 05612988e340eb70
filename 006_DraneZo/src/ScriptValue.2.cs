/*
 * Wraps an arbitrary .NET object as a script value and converts it to a boolean, a number, a
 * string or a context expression according to its TypeCode. Objects that are not IConvertible are
 * checked first: they are true, NaN as numbers, and use their own ToString. Expressions are built
 * through the page context's boolean, string and number factories. The hash code follows object
 * identity, not the wrapped value.
 */
using System;
using System.Runtime.CompilerServices;

[Serializable]
internal class ScriptValue : ConfigContext
{
    protected Object value;

    private IVectorMath2 metadata;

    public ScriptValue(Object value, ScriptValue parent) : base(parent)
    {
        this.value = value;
    }

    public IVectorMath2 GetMetadata()
    {
        return metadata;
    }

    public void SetMetadata(IVectorMath2 value)
    {
        metadata = value;
    }

    public override String GetTypeName()
    {
        return "any";
    }

    public override String GetDisplayName()
    {
        return "Jscontainer";
    }

    public override Object GetValue()
    {
        return value;
    }

    public override void SetValue(Object newValue)
    {
        value = newValue;
    }

    public override BoundValue GetMember(BoundValue key)
    {
        return this[key];
    }

    public override int GetHashCode()
    {
        // The identity hash stays stable when SetValue later replaces the wrapped object.
        return RuntimeHelpers.GetHashCode(this);
    }

    internal override BoundValue ToExpression(IPageContext2 context)
    {
        // Convert.GetTypeCode gives Empty for null, which falls to the default branch and yields
        // UndefinedValue. An object that is not IConvertible reports TypeCode.Object and becomes a
        // string through its ToString.
        switch (Convert.GetTypeCode(GetValue()))
        {
            case TypeCode.Boolean:
                return context.GetBooleanFactory().FromBoolean((Boolean)GetValue());
            case TypeCode.Object:
            case TypeCode.Char:
            case TypeCode.String:
                return context.GetStringFactory().FromString(GetValue().ToString());
            case TypeCode.DateTime:
                // Dates become strings formatted by DateConversions, not numbers.
                return context.GetStringFactory().FromString(DateConversions.FormatDate((DateTime)GetValue()));
            case TypeCode.SByte:
            case TypeCode.Byte:
            case TypeCode.Int16:
            case TypeCode.UInt16:
            case TypeCode.Int32:
            case TypeCode.UInt32:
            case TypeCode.Int64:
            case TypeCode.UInt64:
            case TypeCode.Single:
            case TypeCode.Double:
            case TypeCode.Decimal:
                // Every numeric type, including decimal and 64-bit integers, is converted to
                // double before the number expression is built.
                return context.GetNumberFactory().FromNumber(Convert.ToDouble(GetValue()));
            case TypeCode.DBNull:
            default:
                return UndefinedValue.Instance;
        }
    }

    public override Boolean ToBoolean()
    {
        // Any non-null value that is not IConvertible is true. A null value reaches the default
        // branch and is false.
        if (GetValue() != null && !IsConvertible())
        {
            return true;
        }

        switch (Convert.GetTypeCode(GetValue()))
        {
            case TypeCode.Boolean:
                return (Boolean)GetValue();
            case TypeCode.Char:
            case TypeCode.String:
                return LiteralNode2.IsNotEmptyText(GetValue().ToString());
            case TypeCode.DateTime:
                return DoubleConstant.IsFiniteValue(DateConversions.ToTimeValue((DateTime)GetValue()));
            case TypeCode.SByte:
            case TypeCode.Byte:
            case TypeCode.Int16:
            case TypeCode.UInt16:
            case TypeCode.Int32:
            case TypeCode.UInt32:
            case TypeCode.Int64:
            case TypeCode.UInt64:
            case TypeCode.Single:
            case TypeCode.Double:
            case TypeCode.Decimal:
                return DoubleConstant.IsFiniteValue(Convert.ToDouble(GetValue()));
            // Here the value is IConvertible but reports TypeCode.Object, so Convert.ToBoolean
            // asks the value itself.
            case TypeCode.Object:
                return Convert.ToBoolean(GetValue());
            case TypeCode.DBNull:
            default:
                return false;
        }
    }

    public override Double ToDouble()
    {
        // The order of these checks makes null equal 0 and an object that is not IConvertible
        // equal NaN.
        if (GetValue() == null)
        {
            return 0d;
        }

        if (!IsConvertible())
        {
            return Double.NaN;
        }

        switch (Convert.GetTypeCode(GetValue()))
        {
            case TypeCode.Boolean:
                return Style.ToNumber((Boolean)GetValue());
            case TypeCode.Char:
            case TypeCode.String:
                return LiteralNode2.ParseNumber(GetValue().ToString());
            case TypeCode.DateTime:
                return DateConversions.ToTimeValue((DateTime)GetValue());
            default:
                return Convert.ToDouble(GetValue());
        }
    }

    public override String ToString()
    {
        // A null value gives a null string, not an empty one.
        if (value == null)
        {
            return null;
        }

        if (IsConvertible())
        {
            // Convert.ToString formats with the current culture.
            return Convert.ToString(value);
        }

        return value.ToString();
    }

    private Boolean IsConvertible()
    {
        return value is IConvertible;
    }
}
