/// <summary>
/// Turns an object into a JSON-like string by reflection. Serialize writes any generic type as an
/// enumerated list, and any other object as its public properties in GetProperties order.
/// FormatValue renders each item or property value. It calls back into Serialize for anything that
/// is not null, a string, bool, int, long, float, double or DateTime, so nested objects recurse.
/// Escape backslash-escapes only backslashes and double quotes.
/// </summary>
internal sealed class JsonSerializer
{
	public static readonly char Separator = ',';

	public static string Serialize(object value)
	{
		if (value == null)
		{
			return string.Empty;
		}
		System.Type type = value.GetType();
		if (type.IsGenericType)
		{
			// Any generic type takes this branch and is cast to IEnumerable; for example, a
			// List<int> of 1 and 2 appends "1," then "2," after the opener.
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(StringTable5.Lookup(-844752421));
			foreach (object item in (System.Collections.IEnumerable)value)
			{
				stringBuilder.Append(FormatValue(item));
				stringBuilder.Append(Separator);
			}
			// Drops the separator appended after the last item, so the example above ends in "1,2"
			// before the closing bracket.
			if (stringBuilder[stringBuilder.Length - 1] == Separator)
			{
				stringBuilder.Remove(stringBuilder.Length - 1, 1);
			}
			stringBuilder.Append(']');
			return stringBuilder.ToString();
		}
		System.Text.StringBuilder stringBuilder2 = new System.Text.StringBuilder(StringTable5.Lookup(-844751017));
		System.Reflection.PropertyInfo[] properties = type.GetProperties();
		for (int i = 0; i < properties.Length; i++)
		{
			System.Reflection.PropertyInfo propertyInfo = properties[i];
			object propertyValue = propertyInfo.GetValue(value, null);
			stringBuilder2.AppendFormat(StringTable5.Lookup(-843613537), propertyInfo.Name, FormatValue(propertyValue));
			// A comma goes between properties but not after the last one.
			if (i < properties.Length - 1)
			{
				stringBuilder2.Append(',');
			}
		}
		stringBuilder2.Append('}');
		return stringBuilder2.ToString();
	}

	private static string FormatValue(object value)
	{
		if (value == null)
		{
			return StringTable5.Lookup(-844753787);
		}
		if (value is string)
		{
			return StringTable5.Lookup(-844745277) + Escape(value.ToString()) + StringTable5.Lookup(-844745277);
		}
		if (value is bool)
		{
			// bool.ToString gives True or False, and lowering it gives the JSON forms true and
			// false.
			return value.ToString().ToLower();
		}
		if (value is int || value is long || value is float || value is double)
		{
			// The invariant culture keeps '.' as the decimal point on any locale. Numeric types
			// not listed here, such as decimal or short, fall through to Serialize.
			return System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
		}
		if (value is System.DateTime)
		{
			System.DateTime dateTime = (System.DateTime)value;
			return StringTable5.Lookup(-844745277) + dateTime.ToString(StringTable5.Lookup(-843613521)) + StringTable5.Lookup(-844745277);
		}
		// Other values, including nested objects and lists, recurse into Serialize.
		return Serialize(value);
	}

	private static string Escape(string text)
	{
		if (text.Length == 0)
		{
			return string.Empty;
		}
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(text.Length);
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			// Example: a"b becomes a\"b. Any other character, including control characters such as
			// newlines, is copied unchanged.
			if (c == '\\' || c == '"')
			{
				stringBuilder.Append('\\');
			}
			stringBuilder.Append(c);
		}
		return stringBuilder.ToString();
	}
}
