/*
 * Converts an object to a requested type by trying a fixed sequence of strategies and returning
 * the first that applies. The order is: null handling, direct assignment, Nullable unwrapping,
 * enum parsing, two decoded boolean strings, TypeDescriptor converters in both directions,
 * special-name methods on either type, a decoded static string-parsing method, TimeSpan parsing,
 * and finally Convert.ChangeType. Every entry point funnels into the CultureInfo overload.
 * RegisterTypeConverter attaches a TypeConverterAttribute to a type, so the TypeDescriptor lookups
 * inside Convert can find that converter afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Globalization;
using System.ComponentModel;

internal static class ValueConverter2
{
	/// <summary>
	/// Generic static storage gives each TConvertible/TConverter pair its own cached predicate.
	/// </summary>
	[Serializable]
	private sealed class ConverterCache<T0, T1> where T1 : TypeConverter
	{
		public static readonly ConverterCache<T0, T1> Instance = new ConverterCache<T0, T1>();

		public static Func<TypeConverterAttribute, bool> Predicate;
	}

	public static T Convert<T>(object value)
	{
		return (T)Convert(value, typeof(T));
	}

	public static T Convert<T>(object value, IFormatProvider provider)
	{
		return (T)Convert(value, typeof(T), provider);
	}

	public static T Convert<T>(object value, CultureInfo culture)
	{
		return (T)Convert(value, typeof(T), culture);
	}

	public static object Convert(object value, Type type)
	{
		return Convert(value, type, CultureInfo.InvariantCulture);
	}

	public static object Convert(object value, Type destinationType, IFormatProvider provider)
	{
		// Combines the current culture with the caller's provider in a ProviderCulture, so that
		// converters receive both.
		return Convert(value, destinationType, new ProviderCulture(CultureInfo.CurrentCulture, provider));
	}

	public static object Convert(object value, Type destinationType, CultureInfo culture)
	{
		// Null and DBNull become null for reference types and a default-constructed instance for
		// value types, for example 0 for int.
		if (value == null || BaseTypeProvider.IsDbNull(value))
		{
			if (!BaseTypeProvider.IsValueType(destinationType))
			{
				return null;
			}
			return Activator.CreateInstance(destinationType);
		}
		Type type = value.GetType();
		// Values that already fit the destination type are returned as they are.
		if (destinationType == type || destinationType.IsAssignableFrom(type))
		{
			return value;
		}
		// For Nullable<T>, the value is first converted to T recursively and then wrapped; a
		// string going to int? is converted to int first.
		if (BaseTypeProvider.IsGenericType(destinationType) && destinationType.GetGenericTypeDefinition() == typeof(Nullable<>))
		{
			Type type2 = destinationType.GetGenericArguments()[0];
			object value2 = Convert(value, type2, culture);
			return Activator.CreateInstance(destinationType, new object[1] { value2 });
		}
		if (BaseTypeProvider.IsEnum(destinationType))
		{
			// Non-string values are returned unchanged; strings are parsed as enum names or
			// numbers, ignoring case.
			string text = value as string;
			if (text == null)
			{
				return value;
			}
			return Enum.Parse(destinationType, text, ignoreCase: true);
		}
		// Two decoded strings map to false and true; any other value falls through to the
		// converters below.
		if (destinationType == typeof(bool))
		{
			if (StringDecoder2.GetString(1580706923).Equals(value))
			{
				return false;
			}
			if (StringDecoder2.GetString(1580726572).Equals(value))
			{
				return true;
			}
		}
		// The source type's converter is tried before the destination's; both get no context and
		// the given culture.
		TypeConverter converter = TypeDescriptor.GetConverter(type);
		if (converter != null && converter.CanConvertTo(destinationType))
		{
			return converter.ConvertTo(null, culture, value, destinationType);
		}
		TypeConverter converter2 = TypeDescriptor.GetConverter(destinationType);
		if (converter2 != null && converter2.CanConvertFrom(type))
		{
			return converter2.ConvertFrom(null, culture, value);
		}
		Type[] array = new Type[2] { type, destinationType };
		// Searches the source type and then the destination type. A method qualifies if it has a
		// special name, one of two decoded names, a return type that fits the destination, and a
		// single parameter that accepts the source. The first such method is invoked as static.
		foreach (Type type3 in array)
		{
			foreach (MethodInfo item in BaseTypeProvider.GetMethods(type3))
			{
				if (!item.IsSpecialName || !(item.Name == StringDecoder2.GetString(1579421165)) && !(item.Name == StringDecoder2.GetString(1579421183)) || !destinationType.IsAssignableFrom(item.ReturnParameter.ParameterType))
				{
					continue;
				}
				ParameterInfo[] parameters = item.GetParameters();
				if (parameters.Length != 1 || !parameters[0].ParameterType.IsAssignableFrom(type))
				{
					continue;
				}
				try
				{
					return item.Invoke(null, new object[1] { value });
				}
				catch (TargetInvocationException e)
				{
					// The exception built by UnwrapException from the reflection wrapper is thrown
					// instead of the wrapper.
					throw BaseTypeProvider.UnwrapException(e);
				}
			}
		}
		// For string input, a static method with a decoded name is looked up on the destination
		// type. The (string, IFormatProvider) form is preferred and gets the culture; if neither
		// form exists, control continues.
		if (type == typeof(string))
		{
			try
			{
				MethodInfo methodInfo = BaseTypeProvider.GetMethod(destinationType, StringDecoder2.GetString(1579421065), new Type[2]
				{
			typeof(string),
			typeof(IFormatProvider)
				});
				if (methodInfo != null)
				{
					return methodInfo.Invoke(null, new object[2] { value, culture });
				}
				methodInfo = BaseTypeProvider.GetMethod(destinationType, StringDecoder2.GetString(1579421065), new Type[1] { typeof(string) });
				if (methodInfo != null)
				{
					return methodInfo.Invoke(null, new object[1] { value });
				}
			}
			catch (TargetInvocationException e2)
			{
				throw BaseTypeProvider.UnwrapException(e2);
			}
		}
		if (destinationType == typeof(TimeSpan))
		{
			// The value is turned into a string with the invariant culture and then parsed.
			return TimeSpan.Parse((string)Convert(value, typeof(string), CultureInfo.InvariantCulture));
		}
		// Last resort, always using the invariant culture; ChangeType throws if it cannot convert
		// the value.
		return System.Convert.ChangeType(value, destinationType, CultureInfo.InvariantCulture);
	}

	public static void RegisterTypeConverter<TConvertible, TConverter>() where TConverter : TypeConverter
	{
		IEnumerable<TypeConverterAttribute> source = TypeDescriptor.GetAttributes(typeof(TConvertible)).OfType<TypeConverterAttribute>();
		// The predicate is built on the first call per type pair and matches attributes by the
		// converter's assembly-qualified name.
		Func<TypeConverterAttribute, bool> obj = ValueConverter2.ConverterCache<TConvertible, TConverter>.Predicate ?? (ValueConverter2.ConverterCache<TConvertible, TConverter>.Predicate = (TypeConverterAttribute a) => a.ConverterTypeName == typeof(TConverter).AssemblyQualifiedName);
		// The attribute is added only when no matching one is present, so repeated calls add no
		// duplicates.
		if (!source.Any(obj))
		{
			TypeDescriptor.AddAttributes(typeof(TConvertible), new TypeConverterAttribute(typeof(TConverter)));
		}
	}
}
