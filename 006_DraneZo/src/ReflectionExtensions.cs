/*
 * Provides reflection helpers for member types, static method lookup and numeric type checks, and
 * converts script values into CLR values. TryConvertValue relies on IsIntegerType accepting
 * exactly the type codes that ToTypedValue can cast to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

internal static class ReflectionExtensions
{
    private static readonly Type NullableDefinition = typeof(Nullable<>);
    /// <summary>
    /// Assigns only when the value is non-null and an instance of the field or property type;
    /// otherwise, and for any other member kind, nothing happens.
    /// </summary>
    internal static void SetMemberValue(this MemberInfo a, object b, object c)
    {
        if (a.MemberType == MemberTypes.Field)
        {
            FieldInfo d = (FieldInfo)a;
            if (c != null && d.FieldType.IsInstanceOfType(c))
            {
                d.SetValue(b, c);
                return;
            }

        }
        else if (a.MemberType == MemberTypes.Property)
        {
            PropertyInfo e = (PropertyInfo)a;
            if (c != null)
            {
                if (e.PropertyType.IsInstanceOfType(c))
                {
                    e.SetValue(b, c, BindingFlags.Default, null, null, null);
                }
            }
        }
    }

    internal static Type GetMemberType(this MemberInfo a)
    {
        PropertyInfo b = a as PropertyInfo;
        FieldInfo c;
        if (b != null)
        {
            return b.PropertyType;
        }
        if ((c = a as FieldInfo) != null)
        {
            return c.FieldType;
        }
        // Methods, events and any other member kind give null.
        return null;
    }

    internal static IEnumerable<MethodInfo> GetExtensionMethods(this Type a)
    {
        MethodInfo[] b = a.GetMethods(BindingFlags.Static | BindingFlags.Public);
        return b.Where(e => IsExtensionMethod(e));
    }

    internal static IEnumerable<MethodInfo> GetSpecialNameMethods(this Type a)
    {
        // FlattenHierarchy adds public static members of base types, so operator methods such as
        // op_Addition declared on a base class are included.
        MethodInfo[] b = a.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);
        return b.Where(e => e.IsSpecialName);
    }

    private static bool IsExtensionMethod(this MethodBase a)
    {
        var f = a.IsDefined(typeof(System.Runtime.CompilerServices.ExtensionAttribute), true);
        return f;
    }

    public static bool IsNullableType(this System.Type a)
    {
        if (a.IsGenericType)
        {
            // Both int? and the open Nullable<> definition match.
            return a.GetGenericTypeDefinition() == NullableDefinition;
        }
        return false;
    }

    public static bool IsNumericType(this System.Type a)
    {
        // Enums are excluded before GetTypeCode, which would report their underlying integer type.
        if (a == null || a.IsEnum)
        {
            return false;
        }
        TypeCode b = Type.GetTypeCode(a);
        // The range SByte to Decimal covers the eleven built-in numeric codes and leaves out Char
        // and Boolean.
        if (b >= TypeCode.SByte && b <= TypeCode.Decimal)
        {
            return true;
        }
        return false;
    }

    public static bool IsIntegerType(this System.Type a)
    {
        if (a == null || a.IsEnum)
        {
            return false;
        }
        // Only Int32, Int64, Double and Decimal give true.
        switch (Type.GetTypeCode(a))
        {
            case TypeCode.Int32:
            case TypeCode.Int64:
            case TypeCode.Double:
            case TypeCode.Decimal:
                return true;
            case TypeCode.UInt32:
            case TypeCode.UInt64:
            case TypeCode.Single:
                return false;
        }
        return false;
    }

    public static Object ToTypedValue(this double a, System.TypeCode b)
    {
        // The casts truncate toward zero, so 2.7 becomes int 2; any other code is reported through
        // bvph and then yields null.
        switch (b)
        {
            case TypeCode.Decimal:
                return ((decimal)a);
            case TypeCode.Double:
                return (a);
            case TypeCode.Int32:
                return ((int)a);
            case TypeCode.Int64:
                return ((long)a);
            default:
                ErrorReporter.bvph("Unsupported number type" + b.ToString());
                break;
        }
        return null;
    }

    public static bool TryConvertValue(System.Type a, ConversionFlags b, ScriptValue c, out Object d)
    {
        // Checks run in the order bool, string, then number, each gated by its flag; the string
        // case is skipped when edpg holds for the value.
        if (a == typeof(bool) && (b & ConversionFlags.Boolean) != 0)
        {
            d = ValueConverter.crfd(c);
            return true;
        }
        if (a == typeof(string) && !ValueChecks.edpg(c) && ((b & ConversionFlags.String) != 0))
        {
            d = ValueConverter.crgc(c);
            return true;
        }
        if (a.IsIntegerType() && (b & ConversionFlags.Number) != 0)
        {
            double e = ValueConverter.crff(c);
            d = e.ToTypedValue(Type.GetTypeCode(a));
            return true;
        }
        d = null;
        return false;
    }

}
