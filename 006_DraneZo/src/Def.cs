/*
 * Maps .NET values to engine values for scripts. TryConvert first looks up the value's resolved
 * type in a shared converter table. If there is no entry, it tries arrays, IConvertible values, a
 * fixed set of delegate types, tasks (only when that feature is on), enums and finally the
 * context's object bindings. The table starts with the primitive types. Each array type seen at
 * runtime is added by swapping in a copied table, so readers always use a complete snapshot. Every
 * path reports success only when it produced a non-null value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

internal static class ValueResolver
{
/// <summary>
/// Map from runtime type to conversion function. After static setup it is never changed in place;
/// it is only replaced as a whole, so a lookup never sees a half-built dictionary.
/// </summary>
private static Dictionary<Type, Func<ExecutionContext, object, Value2>> converters;

static ValueResolver() {
// sbyte, ulong and DateTimeOffset use inline lambdas; every other entry is an instance method of
// the shared PrimitiveConverters object.
converters = new Dictionary<Type, Func<ExecutionContext, object, Value2>>
{
{ typeof(bool), PrimitiveConverters.Instance.ConvertBoolean },
{ typeof(byte), PrimitiveConverters.Instance.ConvertByte },
{ typeof(char), PrimitiveConverters.Instance.ConvertChar },
{ typeof(DateTime), PrimitiveConverters.Instance.ConvertDateTime },
{ typeof(DateTimeOffset), (context, obj) => context.GetRealm().GetIntrinsics().GetDate().Construct((DateTimeOffset)obj) },
{ typeof(decimal), PrimitiveConverters.Instance.ConvertDecimal },
{ typeof(double), PrimitiveConverters.Instance.ConvertDouble },
{ typeof(short), PrimitiveConverters.Instance.ConvertInt16 },
{ typeof(int), PrimitiveConverters.Instance.ConvertInt32 },
{ typeof(long), PrimitiveConverters.Instance.ConvertInt64 },
{ typeof(sbyte), (context, obj) => DoubleNumber.Create((sbyte)obj) },
{ typeof(float), PrimitiveConverters.Instance.ConvertSingle },
{ typeof(string), PrimitiveConverters.Instance.ConvertString },
{ typeof(ushort), PrimitiveConverters.Instance.ConvertUInt16 },
{ typeof(uint), PrimitiveConverters.Instance.ConvertUInt32 },
{ typeof(ulong), (context, obj) => DoubleNumber.Create((ulong)obj) },
{ typeof(Regex), PrimitiveConverters.Instance.ConvertRegex }
};
}

/// <summary>
/// Returns false with value left null when no route produces a value. Callers must treat false as
/// "not convertible", not as an exception.
/// </summary>
public static bool TryConvert(ExecutionContext context, object obj, Type targetType, out Value2 value) {
value = null;
Type type = TypedValue.ResolveType(obj, targetType);
Dictionary<Type, Func<ExecutionContext, object, Value2>> current = converters;
Func<ExecutionContext, object, Value2> converter;
// A table hit skips every fallback below, including the enum handling and the object-binding
// lookup.
if (current.TryGetValue(type, out converter)) {
value = converter(context, obj);
} else {
Array array = obj as Array;
if (array != null) {
if (array.Rank != 1) {
return false;
}
// Copy-on-write: the copy gains an entry for this array type, so later arrays of the same type
// take the fast table path.
Dictionary<Type, Func<ExecutionContext, object, Value2>> updated = new Dictionary<Type, Func<ExecutionContext, object, Value2>>(current);
updated[type] = ConvertArray;
// If another thread replaced the table first, the exchange does nothing and only this cache entry
// is lost; the conversion below still runs.
System.Threading.Interlocked.CompareExchange(ref converters, updated, current);
value = ConvertArray(context, array);
return value != null;
}
IConvertible convertible = obj as IConvertible;
// A false result here falls through to the delegate, task and enum checks instead of returning.
if (convertible != null && ConvertConvertible(context, convertible, out value)) {
return true;
}
// Only these exact runtime delegate types match, and each test is independent. Any other delegate,
// for example a Func<int, string>, leaves value null and returns false without trying the later
// fallbacks.
if (obj is Delegate) {
if (obj.GetType() == typeof(Func<string, object>)) {
value = new DelegateFunction<string, object>((Func<string, object>)obj, context);
}
if (obj.GetType() == typeof(Func<double, double>)) {
value = new DelegateFunction<double, double>((Func<double, double>)obj, context);
}
if (obj.GetType() == typeof(Func<Guid, Guid>)) {
value = new DelegateFunction<Guid, Guid>((Func<Guid, Guid>)obj, context);
}
if (obj.GetType() == typeof(Func<Value2, Value2>)) {
value = new DelegateFunction<Value2, Value2>((Func<Value2, Value2>)obj, context);
}
if (obj.GetType() == typeof(Func<double?, bool>)) {
value = new DelegateFunction<double?, bool>((Func<double?, bool>)obj, context);
}
if (obj.GetType() == typeof(Func<object, bool>)) {
value = new DelegateFunction<object, bool>((Func<object, bool>)obj, context);
}
if (obj.GetType() == typeof(Func<int, int>)) {
value = new DelegateFunction<int, int>((Func<int, int>)obj, context);
}
if (obj.GetType() == typeof(Action<object>)) {
value = new ActionFunctionWrapper<object>((Action<object>)obj, context);
}
if (obj.GetType() == typeof(Action)) {
value = new ActionExpression((Action)obj, context);
}
return value != null;
}
// Tasks are converted only when the settings enable the Tasks feature; otherwise a task falls
// through to the binding lookup.
if ((context.GetSettings().GetFeatures() & FeatureFlags.Tasks) != 0) {
System.Threading.Tasks.Task task = obj as System.Threading.Tasks.Task;
if (task != null) {
value = Value2.FromTask(context, task);
return value != null;
}
}
Type objectType = obj.GetType();
// Under restricted security, a type whose namespace starts with the looked-up prefix only triggers
// a warning; conversion still continues.
if (!context.GetSettings().GetSecurity().IsUnrestricted() && objectType.Namespace != null && objectType.Namespace.StartsWith(StringTable5.Lookup(-843813266), StringComparison.Ordinal)) {
Diagnostics2.Warn(StringTable5.Lookup(-843813370), null);
}
// The enum's numeric width picks the conversion. A uint value such as 4000000000 would overflow
// Int32, so uint and long go through Int64, while ulong goes through double, which can round very
// large values.
if (objectType.IsEnum) {
Type underlyingType = Enum.GetUnderlyingType(objectType);
if (underlyingType == typeof(ulong)) {
value = DoubleNumber.Create(Convert.ToDouble(obj, CultureInfo.InvariantCulture));
} else if (underlyingType == typeof(uint) || underlyingType == typeof(long)) {
value = DoubleNumber.Create(Convert.ToInt64(obj, CultureInfo.InvariantCulture));
} else {
value = DoubleNumber.Create(Convert.ToInt32(obj, CultureInfo.InvariantCulture));
}
} else {
ArgumentNode node;
// Last resort: an object already registered in the context's bindings maps back to its bound node.
if (context.ObjectBindings != null && context.ObjectBindings.TryGetValue(obj, out node)) {
value = node;
}
}
}
return value != null;
}

/// <summary>
/// Reads the value through the settings' format provider. Empty and DBNull become the script null.
/// Object and any unlisted code set value to null, so the method returns false.
/// </summary>
private static bool ConvertConvertible(ExecutionContext context, IConvertible convertible, out Value2 value) {
switch (convertible.GetTypeCode()) {
case TypeCode.Boolean:
value = convertible.ToBoolean(context.GetSettings().GetFormatProvider()) ? BoolTerm.True : BoolTerm.False;
break;
case TypeCode.Byte:
value = DoubleNumber.Create(convertible.ToByte(context.GetSettings().GetFormatProvider()));
break;
case TypeCode.Char:
value = PooledString.Of(convertible.ToChar(context.GetSettings().GetFormatProvider()));
break;
case TypeCode.Double:
value = DoubleNumber.Create(convertible.ToDouble(context.GetSettings().GetFormatProvider()));
break;
case TypeCode.SByte:
value = DoubleNumber.Create(convertible.ToSByte(context.GetSettings().GetFormatProvider()));
break;
case TypeCode.Int16:
value = DoubleNumber.Create((int)convertible.ToInt16(context.GetSettings().GetFormatProvider()));
break;
case TypeCode.Int32:
value = DoubleNumber.Create(convertible.ToInt32(context.GetSettings().GetFormatProvider()));
break;
case TypeCode.UInt16:
value = DoubleNumber.Create((int)convertible.ToUInt16(context.GetSettings().GetFormatProvider()));
break;
case TypeCode.Int64:
value = DoubleNumber.Create(convertible.ToInt64(context.GetSettings().GetFormatProvider()));
break;
case TypeCode.Single:
value = DoubleNumber.Create((double)convertible.ToSingle(context.GetSettings().GetFormatProvider()));
break;
case TypeCode.String:
value = PooledString.Of(convertible.ToString(context.GetSettings().GetFormatProvider()));
break;
case TypeCode.UInt32:
value = DoubleNumber.Create(convertible.ToUInt32(context.GetSettings().GetFormatProvider()));
break;
case TypeCode.UInt64:
value = DoubleNumber.Create(convertible.ToUInt64(context.GetSettings().GetFormatProvider()));
break;
case TypeCode.DateTime:
value = context.GetRealm().GetIntrinsics().GetDate().Construct(convertible.ToDateTime(context.GetSettings().GetFormatProvider()));
break;
case TypeCode.Decimal:
value = DoubleNumber.Create(convertible.ToDecimal(context.GetSettings().GetFormatProvider()));
break;
case TypeCode.Empty:
case TypeCode.DBNull:
value = Value2.Null;
break;
default:
value = null;
break;
}
return value != null;
}

/// <summary>
/// Converts each element through Value2.FromObject, reading it by a single index from 0 to Length -
/// 1, and wraps the results in a collection tied to the context.
/// </summary>
private static ElementCollection3 ConvertArray(ExecutionContext context, object obj) {
Array array = (Array)obj;
if (array.Rank != 1) {
return null;
}
uint length = (uint)array.Length;
Value2[] items = new Value2[length];
for (uint i = 0u; i < length; i++) {
items[i] = Value2.FromObject(context, array.GetValue(i));
}
return new ElementCollection3(context, items);
}

/// <summary>
/// Single shared instance; its methods serve as the delegates stored in the converter table.
/// </summary>
[Serializable]
private sealed class PrimitiveConverters
{
public static readonly ValueResolver.PrimitiveConverters Instance = new ValueResolver.PrimitiveConverters();

internal Value2 ConvertBoolean(ExecutionContext context, object obj) {
return (bool)obj ? BoolTerm.True : BoolTerm.False;
}

internal Value2 ConvertByte(ExecutionContext context, object obj) {
return DoubleNumber.Create((byte)obj);
}

internal Value2 ConvertChar(ExecutionContext context, object obj) {
return PooledString.Of((char)obj);
}

internal Value2 ConvertDateTime(ExecutionContext context, object obj) {
return context.GetRealm().GetIntrinsics().GetDate().Construct((DateTime)obj);
}

internal Value2 ConvertDateTimeOffset(ExecutionContext context, object obj) {
return context.GetRealm().GetIntrinsics().GetDate().Construct((DateTimeOffset)obj);
}

internal Value2 ConvertDecimal(ExecutionContext context, object obj) {
// The decimal is narrowed to double, so digits beyond double precision are lost before the number
// reaches scripts.
return (Value2)(double)(decimal)obj;
}

internal Value2 ConvertDouble(ExecutionContext context, object obj) {
return (Value2)(double)obj;
}

internal Value2 ConvertInt16(ExecutionContext context, object obj) {
return DoubleNumber.Create((int)(short)obj);
}

internal Value2 ConvertInt32(ExecutionContext context, object obj) {
return DoubleNumber.Create((int)obj);
}

internal Value2 ConvertInt64(ExecutionContext context, object obj) {
return (Value2)(long)obj;
}

internal Value2 ConvertSByte(ExecutionContext context, object obj) {
return DoubleNumber.Create((sbyte)obj);
}

internal Value2 ConvertSingle(ExecutionContext context, object obj) {
return (Value2)(double)(float)obj;
}

internal Value2 ConvertString(ExecutionContext context, object obj) {
return PooledString.Of((string)obj);
}

internal Value2 ConvertUInt16(ExecutionContext context, object obj) {
return DoubleNumber.Create((int)(ushort)obj);
}

internal Value2 ConvertUInt32(ExecutionContext context, object obj) {
return DoubleNumber.Create((uint)obj);
}

internal Value2 ConvertUInt64(ExecutionContext context, object obj) {
return DoubleNumber.Create((ulong)obj);
}

internal Value2 ConvertRegex(ExecutionContext context, object obj) {
RegExpConstructor regExp = context.GetRealm().GetIntrinsics().GetRegExp();
Regex regex = (Regex)obj;
// Builds the script regex from the .NET Regex object and its pattern text as returned by ToString.
return regExp.Create(regex, regex.ToString(), string.Empty, default(RegexPattern));
}
}
}
