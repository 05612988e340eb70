/*
 * Type checks and conversions that turn a ValidationError source into a value of a requested .NET
 * type. TryConvertValue tries int or long, then bool, string and the preferred numeric types, in
 * that order. Every step except the first is gated by an ehf flag. Numbers are read as a double
 * and narrowed with ToTypedValue.
 */
using System;

internal static class TypeExtensions
{
    private static readonly Type nullableType = typeof(Nullable<>);

    /// <summary>
    /// True only for a constructed Nullable&lt;T&gt;, whose generic definition equals the open
    /// Nullable&lt;&gt;. Non-generic types return false.
    /// </summary>
    public static bool IsNullableType(this Type type)
    {
        if (!type.IsGenericType)
            return false;
        return type.GetGenericTypeDefinition() == nullableType;
    }

    public static bool IsNumericType(this Type type)
    {
        // Enums are excluded because GetTypeCode reports the code of their underlying integer
        // type.
        if (type == null || type.IsEnum)
            return false;

        TypeCode typeCode = Type.GetTypeCode(type);
        switch (typeCode)
        {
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
                return true;
        }

        return false;
    }

    public static bool IsPreferredNumeric(this Type type)
    {
        if (type == null || type.IsEnum)
            return false;

        // Only Int32, Int64, Double and Decimal pass, matching the cases ToTypedValue handles.
        // Nullable types report TypeCode.Object and fail.
        switch (Type.GetTypeCode(type))
        {
            case TypeCode.Int32:
            case TypeCode.Int64:
            case TypeCode.Double:
            case TypeCode.Decimal:
                return true;
            case TypeCode.UInt16:
            case TypeCode.UInt32:
            case TypeCode.UInt64:
            case TypeCode.Single:
                return false;
        }

        return false;
    }

    public static object ToTypedValue(this double value, TypeCode typeCode)
    {
        switch (typeCode)
        {
            case TypeCode.Decimal:
                return (decimal)value;
            case TypeCode.Double:
                return value;
            case TypeCode.Int32:
                // The cast truncates toward zero, so 2.9 becomes 2.
                return (int)value;
            case TypeCode.Int64:
                return (long)value;
        }

        // Any other type code is reported to sku.ercf with the code's name appended, and the
        // method returns null.
        sku.ercf(StringTable.amnu(-292058216) + typeCode.ToString());
        return null;
    }

    public static bool TryConvertValue(Type type, ehf allowed, ValidationError source, out object value)
    {
        // When cxsf() is true, int and long take cxsr() whatever the allowed flags are.
        if (source.cxsf() && (type == typeof(int) || type == typeof(long)))
        {
            value = source.cxsr();
            return true;
        }

        if (type == typeof(bool) && (allowed & ehf.Boolean) != 0)
        {
            value = source.drxr();
            return true;
        }

        if (type == typeof(string) && !source.cxrw() && (allowed & ehf.String) != 0)
        {
            value = source.dryu();
            return true;
        }

        // A null type skips numeric conversion and falls through to failure, leaving value null.
        if (type != null && type.IsPreferredNumeric() && (allowed & ehf.Number) != 0)
        {
            var n = source.drxt();
            value = n.ToTypedValue(Type.GetTypeCode(type));
            return true;
        }

        value = null;
        return false;
    }
}
