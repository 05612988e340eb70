/*
 * Converts CLR objects into ScriptValue2 values for a Context6. TryConvert first looks up the
 * value's resolved type in a static table of per-type converters. On a miss it tries, in order,
 * single-dimension arrays, IConvertible values, a fixed set of delegate types, Tasks when a
 * context flag allows them, a namespace check, enums, and finally an object-to-value map held by
 * the context. Array types are added to the table the first time they are seen, so the table is
 * shared mutable state that is swapped as a whole rather than edited. The method returns true only
 * when a non-null result was produced.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

internal static class ValueConverter7
{
    /// <summary>
    /// Read without locking; writers never modify a published dictionary but build a copy and swap
    /// the reference, so readers always see a complete table.
    /// </summary>
    private static Dictionary<Type, Func<Context6, object, ScriptValue2>> converters;

    /// <summary>
    /// The entries for float, double, decimal and long rely on conversions from those numeric types
    /// to ScriptValue2, while 16-bit integers are widened to int before CachedNumber.Create.
    /// </summary>
    static ValueConverter7()
    {
        converters = new Dictionary<Type, Func<Context6, object, ScriptValue2>>()
        {
            {
                typeof(System.Boolean), PrimitiveConverters.Instance.ConvertBool
            },
            {
                typeof(System.Byte), PrimitiveConverters.Instance.ConvertByte
            },
            {
                typeof(System.SByte), PrimitiveConverters.Instance.ConvertSByte
            },
            {
                typeof(System.Char), PrimitiveConverters.Instance.ConvertChar
            },
            {
                typeof(System.DateTime), (a, value) =>
                {
	                // DateTime and DateTimeOffset both go through ToDateValue, reached from the
	                // context, using a separate overload for each.
	                var result = a.fiuc().dasf().gmag().ToDateValue((System.DateTime)value);
	                return result;
                }
            },
            {
                typeof(System.DateTimeOffset), (a, value) =>
                {
	                var result = a.fiuc().dasf().gmag().ToDateValue((System.DateTimeOffset)value);
	                return result;
                }
            },
            {
                typeof(System.Decimal), PrimitiveConverters.Instance.ConvertDecimal
            },
            {
                typeof(Single),
                (a, val) =>
                {
                    // The float is widened to double first, so 1.5f gives 1.5, and the double then
                    // converts implicitly to a ScriptValue2.
                    double result = (double)(Single)val;
                    return result;
                }
            },
            {
                typeof(System.Double),
                (a, val) =>
                {
                    double result = (double)val;
                    return result;
                }
            },
            {
                typeof(System.Int16), (a, value) =>
                {
                    var result = CachedNumber.Create((int)(short)value);
                    return result;
                }
            },
            {
                typeof(System.Int32), (a, value) =>
                {
                    var result = CachedNumber.Create((int)value);
                    return result;
                }
            },
            {
                typeof(System.Int64),
                PrimitiveConverters.Instance.ConvertInt64
            },
            {
                typeof(String), (a, value) =>
                {
	                var result = InternedText.FromString((String)value);
	                return result;
                }
            },
            {
                typeof(System.UInt16), (a, value) =>
                {
	                var result = CachedNumber.Create((int)(ushort)value);
	                return result;
                }
            },
            {
                typeof(System.UInt32), PrimitiveConverters.Instance.ConvertUInt32
            },
            {
                typeof(System.UInt64), (a, value) =>
                {
	                var result = CachedNumber.Create((ulong)value);
	                return result;
                }
            },
            {
                typeof(System.Text.RegularExpressions.Regex), (a, value) =>
                {
	                // Regex.ToString returns the pattern text, so the query receives the Regex
	                // object, its pattern, an empty string and a default SearchPattern.
	                var result = a.fiuc().dasf().gmab().BuildRegexQuery((System.Text.RegularExpressions.Regex)value, ((System.Text.RegularExpressions.Regex)value).ToString(), String.Empty, default(SearchPattern));
	                return result;
                }
            },
        };
    }

    public static bool TryConvert(Context6 context, object value, System.Type valueType, out ScriptValue2 result)
    {
        System.Type type;
        Dictionary<Type, Func<Context6, object, ScriptValue2>> initialWrappers;
        Dictionary<Type, Func<Context6, object, ScriptValue2>> wrappers;
        result = null;
        // The table key comes from ValueHolder.ResolveType, which is given both the value and the
        // declared valueType.
        type = ValueHolder.ResolveType(value, valueType);
        wrappers = converters;
        // The key must match a table entry exactly; otherwise the fallbacks below run in order.
        if (wrappers.TryGetValue(type, out Func<Context6, object, ScriptValue2> wrapper))
        {
            result = wrapper(context, value);
        }
        else
        {
            System.Array array = value as System.Array;
            if (array != null)
            {
                // Multi-dimensional arrays are rejected because WrapArray walks a single index
                // from 0 to Length - 1.
                if (array.Rank != 1)
                {
                    return false;
                }

                // Copy-on-write: the current table is copied, WrapArray is added for this array
                // type, and CompareExchange publishes the copy only if converters still holds the
                // table that was copied. If another thread swapped it first, this entry is dropped
                // and a later call adds it again, but the value is still wrapped now. For example,
                // the first int[] reaches here and the second is served by the table lookup.
                initialWrappers = wrappers;
                wrappers = new Dictionary<Type, Func<Context6, object, ScriptValue2>>(initialWrappers);
                wrappers[type] = WrapArray;
                Interlocked.CompareExchange<Dictionary<Type, Func<Context6, object, ScriptValue2>>>(ref converters, wrappers, initialWrappers);
                result = WrapArray(context, array);
                return result != null;
            }

            // Reached by convertible values that have no table entry, such as DBNull, whose type
            // code maps to the empty script value; a failed attempt clears result and falls
            // through.
            System.IConvertible convertible = value as System.IConvertible;
            if (convertible != null)
            {
                if (TryConvertConvertible(context, convertible, out result))
                {
	                return true;
                }

                result = null;
            }

            if (value is Delegate)
            {
                // Each check compares the exact runtime delegate type, so at most one branch
                // matches: a Func<int, int> becomes a FuncWrapper<int, int>, while a Func<long,
                // long> matches none and the method returns false.
                if (value.GetType() == typeof(Func<String, Object>))
                {
                    Func<String, Object> valueFunc = (Func<String, Object>)value;
                    result = new FuncWrapper<String, Object>(valueFunc, context);
                }

                if (value.GetType() == typeof(Func<Double, Double>))
                {
                    Func<Double, Double> valueFunc = (Func<Double, Double>)value;
                    result = new FuncWrapper<double, double>(valueFunc, context);
                }

                if (value.GetType() == typeof(Func<Guid, Guid>))
                {
                    Func<Guid, Guid> valueFunc = (Func<Guid, Guid>)value;
                    result = new FuncWrapper<Guid, Guid>(valueFunc, context);
                }

                if (value.GetType() == typeof(Func<ScriptValue2, ScriptValue2>))
                {
                    Func<ScriptValue2, ScriptValue2> valueFunc = (Func<ScriptValue2, ScriptValue2>)value;
                    result = new FuncWrapper<ScriptValue2, ScriptValue2>(valueFunc, context);
                }

                if (value.GetType() == typeof(Func<Double?, Boolean>))
                {
                    Func<Double?, Boolean> valueFunc = (Func<Double?, Boolean>)value;
                    result = new FuncWrapper<Double?, Boolean>(valueFunc, context);
                }

                if (value.GetType() == typeof(Func<Object, Boolean>))
                {
                    Func<Object, Boolean> valueFunc = (Func<Object, Boolean>)value;
                    result = new FuncWrapper<Object, Boolean>(valueFunc, context);
                }

                if (value.GetType() == typeof(Func<Int32, Int32>))
                {
                    Func<Int32, Int32> valueFunc = (Func<Int32, Int32>)value;
                    result = new FuncWrapper<Int32, Int32>(valueFunc, context);
                }

                if (value.GetType() == typeof(Action<Object>))
                {
                    Action<Object> valueFunc = (Action<Object>)value;
                    result = new DelegateBridge<Object>(valueFunc, context);
                }

                if (value.GetType() == typeof(Action))
                {
                    Action valueFunc = (Action)value;
                    result = new ActionCommand2(valueFunc, context);
                }

                return result != null;
            }

            // Tasks are wrapped only when the TaskSupport bit is set in the context flags;
            // otherwise a Task falls through to the checks below.
            if ((context.fiuj().doue() & LogWriter2.TaskSupport) != 0)
            {
                if (value is Task dotNetTask)
                {
                    result = ScriptValue2.dpxf(context, dotNetTask);
                    return result != null;
                }
            }

            Type valueClrType = value.GetType();
            // Types whose namespace begins with a fixed prefix go to
            // ThrowHelper2.ThrowInvalidOperation unless the context setting read by dovs() is
            // true; the ordinal comparison keeps the match independent of culture.
            if (!context.fiuj().dotg().dovs() && valueClrType.Namespace != null && valueClrType.Namespace.StartsWith(StringDecoder2.GetString(1579495861), StringComparison.Ordinal))
            {
                ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579495517), null);
            }

            // The target width follows the underlying type: ulong can exceed long.MaxValue, so it
            // goes through double; uint and long need Int64; byte, sbyte, short, ushort and int
            // fit in Int32. For example, a uint-based member with value 3000000000 becomes
            // CachedNumber.Create(3000000000L).
            if (valueClrType.IsEnum)
            {
                Type enumType = Enum.GetUnderlyingType(valueClrType);
                if (enumType == typeof(ulong))
                {
                    result = CachedNumber.Create(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                }
                else if (enumType == typeof(uint) || enumType == typeof(long))
                {
                    result = CachedNumber.Create(Convert.ToInt64(value, CultureInfo.InvariantCulture));
                }
                else
                {
                    result = CachedNumber.Create(Convert.ToInt32(value, CultureInfo.InvariantCulture));
                }
            }
            else
            {
                // When the context holds a map, a value already bound to a script value returns
                // that same instance; if it is absent, result stays null and the method returns
                // false.
                if (context.fite != null)
                {
                    if (context.fite.TryGetValue(value, out var boundSource))
                    {
                        result = boundSource;
                    }
                }
            }
        }

        return result != null;
    }

    /// <summary>
    /// Dispatches on GetTypeCode and uses the provider from context.fiuj().dotq() as the format
    /// provider. Object and unknown codes return false so the caller keeps trying other routes,
    /// while DBNull and Empty both map to ScriptValue2.dpwz.
    /// </summary>
    private static bool TryConvertConvertible(Context6 context, System.IConvertible value, out ScriptValue2 result)
    {
        switch (value.GetTypeCode())
        {
            case System.TypeCode.Boolean:
                // Booleans map to the two cached instances rather than to new objects.
                result = value.ToBoolean(context.fiuj().dotq()) ? CachedBoolean.cooh : CachedBoolean.coog;
                break;
            case System.TypeCode.Byte:
                result = CachedNumber.Create(value.ToByte(context.fiuj().dotq()));
                break;
            case TypeCode.Char:
                result = InternedText.FromChar(value.ToChar(context.fiuj().dotq()));
                break;
            case System.TypeCode.Double:
                result = CachedNumber.Create(value.ToDouble(context.fiuj().dotq()));
                break;
            case System.TypeCode.SByte:
                result = CachedNumber.Create(value.ToSByte(context.fiuj().dotq()));
                break;
            case System.TypeCode.Int16:
                // Int16 and UInt16 are widened to int explicitly, which matches the table entries
                // for those types.
                result = CachedNumber.Create((int)value.ToInt16(context.fiuj().dotq()));
                break;
            case System.TypeCode.Int32:
                result = CachedNumber.Create(value.ToInt32(context.fiuj().dotq()));
                break;
            case System.TypeCode.UInt16:
                result = CachedNumber.Create((int)value.ToUInt16(context.fiuj().dotq()));
                break;
            case System.TypeCode.Int64:
                result = CachedNumber.Create(value.ToInt64(context.fiuj().dotq()));
                break;
            case System.TypeCode.Single:
                result = CachedNumber.Create((double)value.ToSingle(context.fiuj().dotq()));
                break;
            case System.TypeCode.String:
                result = InternedText.FromString(value.ToString(context.fiuj().dotq()));
                break;
            case System.TypeCode.UInt32:
                result = CachedNumber.Create(value.ToUInt32(context.fiuj().dotq()));
                break;
            case System.TypeCode.UInt64:
                result = CachedNumber.Create(value.ToUInt64(context.fiuj().dotq()));
                break;
            case System.TypeCode.DateTime:
                result = context.fiuc().dasf().gmag().ToDateValue(value.ToDateTime(context.fiuj().dotq()));
                break;
            case System.TypeCode.Decimal:
                result = CachedNumber.Create(value.ToDecimal(context.fiuj().dotq()));
                break;
            case System.TypeCode.DBNull:
            case System.TypeCode.Empty:
                result = ScriptValue2.dpwz;
                break;
            case System.TypeCode.Object:
            default:
                result = null;
                break;
        }

        return result != null;
    }

    /// <summary>
    /// Builds an ObjectSet with one element per array slot, converting each element through
    /// ScriptValue2.dpxi; an empty array gives an ObjectSet with zero elements.
    /// </summary>
    private static ObjectSet WrapArray(Context6 context, object value)
    {
        System.Array array = (System.Array)value;
        uint arrayLength = (uint)array.Length;
        ScriptValue2[] elements = new ScriptValue2[arrayLength];
        for (uint i = 0; i < arrayLength; i++)
        {
            elements[i] = ScriptValue2.dpxi(context, array.GetValue(i));
        }

        return new ObjectSet(context, elements);
    }

    /// <summary>
    /// Holds no state, and its methods back several table entries through the shared Instance. Each
    /// method unboxes its argument to one exact type, so passing any other boxed type throws
    /// InvalidCastException.
    /// </summary>
    [Serializable]
    private sealed class PrimitiveConverters
    {
        public static readonly PrimitiveConverters Instance = new PrimitiveConverters();

        /// <summary>
        /// True returns the shared CachedBoolean.cooh and false returns CachedBoolean.coog.
        /// </summary>
        internal ScriptValue2 ConvertBool(Context6 a, object b)
        {
	        bool possiblyBoolean = (bool)b;
            if (possiblyBoolean)
            {
	            return CachedBoolean.cooh;
            }

            return CachedBoolean.coog;
        }

        internal ScriptValue2 ConvertByte(Context6 a, object b)
        {
	        var result = CachedNumber.Create((byte)b);
	        return result;
        }

        internal ScriptValue2 ConvertChar(Context6 a, object b)
        {
	        var result = InternedText.FromChar((char)b);
	        return result;
        }

        internal ScriptValue2 ConvertDateTime(Context6 a, object b)
        {
	        var result = a.fiuc().dasf().gmag().ToDateValue((DateTime)b);
	        return result;
        }

        internal ScriptValue2 ConvertDateTimeOffset(Context6 a, object b)
        {
	        var result = a.fiuc().dasf().gmag().ToDateValue((DateTimeOffset)b);
	        return result;
        }

        /// <summary>
        /// Converting decimal to double keeps only about 15 to 17 significant digits, so a value
        /// such as 1.2345678901234567890m is rounded when it is stored.
        /// </summary>
        internal ScriptValue2 ConvertDecimal(Context6 a, object b)
        {
	        double result = (double)(decimal)b;
	        return result;
        }

        internal ScriptValue2 ConvertDouble(Context6 a, object b)
        {
	        double result = (double)b;
	        return result;
        }

        internal ScriptValue2 ConvertInt16(Context6 a, object b)
        {
	        var result = CachedNumber.Create((int)(short)b);
	        return result;
        }

        internal ScriptValue2 ConvertInt32(Context6 a, object b)
        {
	        var result = CachedNumber.Create((int)b);
	        return result;
        }

        /// <summary>
        /// Uses the explicit long-to-ScriptValue2 conversion instead of CachedNumber, unlike the
        /// Int32 and UInt32 converters.
        /// </summary>
        internal ScriptValue2 ConvertInt64(Context6 a, object b)
        {
	        var result = (ScriptValue2)(long)b;
	        return result;
        }

        internal ScriptValue2 ConvertSByte(Context6 a, object b)
        {
	        var result = CachedNumber.Create((sbyte)b);
	        return result;
        }

        internal ScriptValue2 ConvertSingle(Context6 a, object b)
        {
	        double result = (double)(Single)b;
	        return result;
        }

        internal ScriptValue2 ConvertString(Context6 a, object b)
        {
	        var result = InternedText.FromString((String)b);
	        return result;
        }

        internal ScriptValue2 ConvertUInt16(Context6 a, object b)
        {
	        var result = CachedNumber.Create((int)(ushort)b);
	        return result;
        }

        internal ScriptValue2 ConvertUInt32(Context6 a, object b)
        {
	        var result = CachedNumber.Create((uint)b);
	        return result;
        }

        internal ScriptValue2 ConvertUInt64(Context6 a, object b)
        {
	        var result = CachedNumber.Create((ulong)b);
	        return result;
        }

        /// <summary>
        /// Builds the same query as the Regex entry in the static table.
        /// </summary>
        internal ScriptValue2 ConvertRegex(Context6 a, object b)
        {
	        var result = a.fiuc().dasf().gmab().BuildRegexQuery((System.Text.RegularExpressions.Regex)b, ((System.Text.RegularExpressions.Regex)b).ToString(), String.Empty, default(SearchPattern));
	        return result;
        }
    }
}
