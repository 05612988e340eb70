/// <summary>
/// Converts a value to a requested type by trying a fixed series of strategies in order and
/// returning the first that applies. Nulls and values that djue accepts become either a fresh
/// instance or null, and assignable values pass through unchanged. Nullable&lt;T&gt; targets
/// convert to T and are then wrapped. Enum targets parse strings ignoring case, and two table
/// strings map to false and true. After that come TypeDescriptor converters from each side, then
/// special-name conversion methods, then a static parse method on the target. Last come
/// TimeSpan.Parse and Convert.ChangeType with the invariant culture.
/// </summary>
internal static class TypeConverterHelper
{
	public static T ConvertTo<T>(object value)
	{
		return (T)ConvertTo(value, typeof(T));
	}

	public static T ConvertTo<T>(object value, System.IFormatProvider provider)
	{
		return (T)ConvertTo(value, typeof(T), provider);
	}

	public static T ConvertTo<T>(object value, System.Globalization.CultureInfo culture)
	{
		return (T)ConvertTo(value, typeof(T), culture);
	}

	public static object ConvertTo(object value, System.Type targetType)
	{
		// Without a culture, conversion uses the invariant culture.
		return ConvertTo(value, targetType, System.Globalization.CultureInfo.InvariantCulture);
	}

	public static object ConvertTo(object value, System.Type targetType, System.IFormatProvider provider)
	{
		return ConvertTo(value, targetType, new idn(System.Globalization.CultureInfo.CurrentCulture, provider));
	}

	public static object ConvertTo(object value, System.Type targetType, System.Globalization.CultureInfo culture)
	{
		// When djtz accepts the target, a new instance comes from its parameterless constructor,
		// so an int target would give 0; otherwise the result is null.
		if (value == null || TypeHelpers.djue(value))
		{
			if (TypeHelpers.djtz(targetType))
			{
				return System.Activator.CreateInstance(targetType);
			}
			return null;
		}
		System.Type type = value.GetType();
		// Exact type matches and base-class or interface matches return the same object.
		if (targetType == type || targetType.IsAssignableFrom(type))
		{
			return value;
		}
		if (TypeHelpers.djua(targetType) && targetType.GetGenericTypeDefinition() == typeof(System.Nullable<>))
		{
			System.Type underlyingType = targetType.GetGenericArguments()[0];
			// Example: "5" targeted at int? is first converted to int 5, which is then wrapped
			// through the nullable type's constructor.
			object converted = ConvertTo(value, underlyingType, culture);
			return System.Activator.CreateInstance(targetType, converted);
		}
		if (TypeHelpers.djud(targetType))
		{
			string text;
			// Non-string values come back unchanged, so an int passed with an enum target is
			// returned as an int.
			if ((text = value as string) == null)
			{
				return value;
			}
			// Matching ignores case; a name that matches no member makes Enum.Parse throw
			// ArgumentException.
			return System.Enum.Parse(targetType, text, ignoreCase: true);
		}
		if (targetType == typeof(bool))
		{
			// Only exact matches with the two table strings are handled here; other strings and
			// non-strings go on to the converters below.
			if (StringTable5.Lookup(-844755877).Equals(value))
			{
				return false;
			}
			if (StringTable5.Lookup(-844736497).Equals(value))
			{
				return true;
			}
		}
		// The source type's converter is tried before the target type's, and the culture is passed
		// to both.
		System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(type);
		if (converter != null && converter.CanConvertTo(targetType))
		{
			return converter.ConvertTo(null, culture, value, targetType);
		}
		System.ComponentModel.TypeConverter converter2 = System.ComponentModel.TypeDescriptor.GetConverter(targetType);
		if (converter2 != null && converter2.CanConvertFrom(type))
		{
			return converter2.ConvertFrom(null, culture, value);
		}
		// Methods are searched on the source type first, then on the target type. The first
		// special-name method with one of two table names is invoked if its return type fits the
		// target and its single parameter accepts the source.
		System.Type[] array = new System.Type[2] { type, targetType };
		foreach (System.Type t in array)
		{
			System.Reflection.MethodInfo[] methods = TypeHelpers.djum(t);
			foreach (System.Reflection.MethodInfo methodInfo in methods)
			{
				if (!methodInfo.IsSpecialName || (!(methodInfo.Name == StringTable5.Lookup(-843744855)) && !(methodInfo.Name == StringTable5.Lookup(-843744697))) || !targetType.IsAssignableFrom(methodInfo.ReturnParameter.ParameterType))
				{
					continue;
				}
				System.Reflection.ParameterInfo[] parameters = methodInfo.GetParameters();
				if (parameters.Length != 1 || !parameters[0].ParameterType.IsAssignableFrom(type))
				{
					continue;
				}
				try
				{
					return methodInfo.Invoke(null, new object[1] { value });
				}
				catch (System.Reflection.TargetInvocationException ex)
				{
					// A failure inside the invoked method surfaces through djuq's result instead
					// of as the TargetInvocationException wrapper.
					throw TypeHelpers.djuq(ex);
				}
			}
		}
		if (type == typeof(string))
		{
			try
			{
				// Prefers a method taking a string and a format provider, so the culture applies;
				// otherwise it falls back to a single string parameter.
				System.Reflection.MethodInfo parseMethod = TypeHelpers.djuo(targetType, StringTable5.Lookup(-843744683), new System.Type[2]
				{
					typeof(string),
					typeof(System.IFormatProvider)
				});
				if (parseMethod != null)
				{
					return parseMethod.Invoke(null, new object[2] { value, culture });
				}
				parseMethod = TypeHelpers.djuo(targetType, StringTable5.Lookup(-843744683), new System.Type[1] { typeof(string) });
				if (parseMethod != null)
				{
					return parseMethod.Invoke(null, new object[1] { value });
				}
			}
			catch (System.Reflection.TargetInvocationException ex2)
			{
				throw TypeHelpers.djuq(ex2);
			}
		}
		if (targetType == typeof(System.TimeSpan))
		{
			// The value is first turned into a string by a recursive call with the invariant
			// culture, and that string is then parsed.
			return System.TimeSpan.Parse((string)ConvertTo(value, typeof(string), System.Globalization.CultureInfo.InvariantCulture));
		}
		// Last resort: this throws InvalidCastException or FormatException when no conversion
		// exists.
		return System.Convert.ChangeType(value, targetType, System.Globalization.CultureInfo.InvariantCulture);
	}

	public static void EnsureTypeConverter<TConvertible, TConverter>() where TConverter : System.ComponentModel.TypeConverter
	{
		// Registers TConverter for TConvertible at runtime unless a TypeConverterAttribute naming
		// it by assembly-qualified name is already present, so repeated calls add it only once.
		// Later GetConverter lookups, such as those in ConvertTo, then find it.
		System.Collections.Generic.IEnumerable<System.ComponentModel.TypeConverterAttribute> enumerable = System.Linq.Enumerable.OfType<System.ComponentModel.TypeConverterAttribute>(System.ComponentModel.TypeDescriptor.GetAttributes(typeof(TConvertible)));
		if (!System.Linq.Enumerable.Any(enumerable, (System.ComponentModel.TypeConverterAttribute attribute) => attribute.ConverterTypeName == typeof(TConverter).AssemblyQualifiedName))
		{
			System.ComponentModel.TypeDescriptor.AddAttributes(typeof(TConvertible), new System.Attribute[1]
			{
				new System.ComponentModel.TypeConverterAttribute(typeof(TConverter))
			});
		}
	}
}
