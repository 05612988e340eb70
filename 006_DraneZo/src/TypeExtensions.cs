/*
 * Type checks and value conversions used to turn a ScriptValue2 into an object of a requested CLR
 * type. TryReadValue takes the first rule that matches, gated by ValueKinds flags, and routes
 * number conversion through IsCommonNumericType and ConvertDoubleTo.
 */
using System;
using System.Reflection;

internal static class TypeExtensions
{
    private static readonly System.Type nullableDefinition = typeof (System.Nullable<>);

    public static bool IsNullableType(this System.Type a)
    {
        // Also true for the open typeof(Nullable<>) itself, since its generic definition is
        // itself.
        return a.IsGenericType && a.GetGenericTypeDefinition() == TypeExtensions.nullableDefinition;
    }

    public static bool IsNumericType(this System.Type a)
    {
        // Enums are ruled out first because GetTypeCode reports an enum's underlying integer code.
        // Char, Boolean and Nullable<T> types fall to the default case and return false.
        if (a == (System.Type) null || a.IsEnum)
            return false;
        switch (System.Type.GetTypeCode(a))
        {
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
                return true;
            default:
                return false;
        }
    }

    public static bool IsCommonNumericType(this System.Type a)
    {
        if (a == (System.Type) null || a.IsEnum)
            return false;
        switch (System.Type.GetTypeCode(a))
        {
            case System.TypeCode.Int32:
            case System.TypeCode.Int64:
            case System.TypeCode.Double:
            case System.TypeCode.Decimal:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Integer casts truncate toward zero, so 2.9 becomes 2. A double outside the Decimal range
    /// throws OverflowException on that cast.
    /// </summary>
    public static object ConvertDoubleTo(this double a, System.TypeCode b)
    {
        switch (b)
        {
            case System.TypeCode.Double:
                return (object) a;
            case System.TypeCode.Decimal:
                return (object) (Decimal) a;
            case System.TypeCode.Int32:
                return (object) (int) a;
            case System.TypeCode.Int64:
                return (object) (long) a;
            default:
                // Other type codes go to ThrowHelper2.ThrowArgument with the code's name appended;
                // the null return is reached only if that call returns.
                ThrowHelper2.ThrowArgument(StringDecoder2.GetString(1579498861) + b.ToString());
                return (object) null;
        }
    }

    public static bool TryReadValue(System.Type a, ValueKinds b, ScriptValue2 c, out object d)
    {
        // Integer values for int or long targets are taken before any flag check, so this branch
        // applies even when b has no flags set.
        if (BigNumberHelper.IsInteger(c) && (a == typeof (int) || a == typeof (long)))
        {
            d = (object) BigNumberHelper.ToInteger(c);
            return true;
        }
        if (a == typeof (bool) && (b & ValueKinds.GltfBool) != ValueKinds.None)
        {
            d = (object) Checks.ToBoolean(c);
            return true;
        }
        if (a == typeof (string) && !BigNumberHelper.IsNull(c) && (b & ValueKinds.GltfString) != ValueKinds.None)
        {
            d = (object) Checks.ToText(c);
            return true;
        }
        // A non-integer value aimed at int or long can still land here, and with the number flag
        // set, 3.7 becomes 3.
        if (a != (System.Type) null && TypeExtensions.IsCommonNumericType(a) && (b & ValueKinds.GltfNumber) != ValueKinds.None)
        {
            double a1 = Checks.ToNumber(c);
            d = a1.ConvertDoubleTo(System.Type.GetTypeCode(a));
            return true;
        }
        d = (object) null;
        return false;
    }
}
