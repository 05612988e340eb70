/*
 * Maps JSON text onto a new instance of a type by reflection, one public property at a time. Each
 * property name becomes a key, and three searches are tried in turn: a regex for a scalar value,
 * then a brace-balanced object, then an array of objects. Nested objects and list items recurse.
 * Every search runs over the whole text, so a key matches anywhere regardless of nesting level.
 * Exceptions for a property are swallowed, leaving that property at its default.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class JsonDeserializer
{
	public JsonDeserializer()
	{
	}

	public static object Deserialize(string json, Type type)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(json);
		return Deserialize(bytes, type);
	}

	public static object Deserialize(byte[] data, Type type)
	{
		// Runs outside the try, so a type without a public parameterless constructor makes the
		// whole call throw.
		object obj = Activator.CreateInstance(type);
		PropertyInfo[] properties = type.GetProperties();
		foreach (PropertyInfo propertyInfo in properties)
		{
			string name = null;
			try
			{
				name = ToJsonName(propertyInfo.Name);
				// The byte array is decoded again for every property.
				string json = Encoding.UTF8.GetString(data);
				// Group 1 of the match is taken as the raw value text.
				Match match = Regex.Match(json, StringTable.GetString2(-231372566) + name + StringTable.GetString2(-231295679));
				if (match.Success)
				{
					string text = match.Groups[1].Value;
					// A value wrapped in the marker string at both ends loses one character from
					// each end. Other values are normalised by the first parser that accepts them,
					// in the order int, long, invariant decimal, bool, DateTime. For example,
					// "007" becomes "7".
					if (text.StartsWith(StringTable.GetString2(-231433990), StringComparison.Ordinal) && text.EndsWith(StringTable.GetString2(-231433990), StringComparison.Ordinal))
					{
						text = text.Substring(1, text.Length - 2);
					}
					else if (int.TryParse(text, out var intValue))
					{
						text = intValue.ToString();
					}
					else if (long.TryParse(text, out var longValue))
					{
						text = longValue.ToString();
					}
					else if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var decimalValue))
					{
						text = decimalValue.ToString(CultureInfo.InvariantCulture);
					}
					else if (bool.TryParse(text, out var boolValue))
					{
						text = boolValue.ToString();
					}
					else if (DateTime.TryParse(text, out var dateValue))
					{
						text = dateValue.ToString();
					}
					else if (text.Equals(StringTable.GetString2(-231372777), StringComparison.OrdinalIgnoreCase))
					{
						text = null;
					}
					// A string property takes the normalised text as is. The other supported types
					// are set only when parsing succeeds; otherwise the property keeps its
					// default.
					if (propertyInfo.PropertyType == typeof(string))
					{
						propertyInfo.SetValue(obj, text, null);
						continue;
					}
					if (propertyInfo.PropertyType == typeof(int) || propertyInfo.PropertyType == typeof(int?))
					{
						if (int.TryParse(text, out var parsedInt))
						{
							propertyInfo.SetValue(obj, parsedInt, null);
						}
						continue;
					}
					if (propertyInfo.PropertyType == typeof(long) || propertyInfo.PropertyType == typeof(long?))
					{
						if (long.TryParse(text, out var parsedLong))
						{
							propertyInfo.SetValue(obj, parsedLong, null);
						}
						continue;
					}
					if (propertyInfo.PropertyType == typeof(decimal) || propertyInfo.PropertyType == typeof(decimal?))
					{
						if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var parsedDecimal))
						{
							propertyInfo.SetValue(obj, parsedDecimal, null);
						}
						continue;
					}
					if (propertyInfo.PropertyType == typeof(bool) || propertyInfo.PropertyType == typeof(bool?))
					{
						bool result = false;
						if (bool.TryParse(text, out result))
						{
							propertyInfo.SetValue(obj, result, null);
						}
						continue;
					}
					if (propertyInfo.PropertyType == typeof(DateTime) || propertyInfo.PropertyType == typeof(DateTime?))
					{
						if (DateTime.TryParse(text, out var parsedDate))
						{
							propertyInfo.SetValue(obj, parsedDate, null);
						}
						continue;
					}
					// Guid properties go through GuidValidator. Any other type with a scalar match
					// is left unset, and the object and list searches are skipped.
					if ((propertyInfo.PropertyType == typeof(Guid) || propertyInfo.PropertyType == typeof(Guid?)) && GuidValidator.TryParseGuid(text, out var result2))
					{
						propertyInfo.SetValue(obj, result2, null);
					}
					continue;
				}
				// An empty result means no object was found for the key.
				string text2 = ExtractObjectJson(json, name);
				if (!string.IsNullOrEmpty(text2))
				{
					object obj2 = Deserialize(Encoding.UTF8.GetBytes(text2.ToString()), propertyInfo.PropertyType);
					propertyInfo.SetValue(obj, obj2, null);
					continue;
				}
				List<string> list = ExtractObjectList(json, name);
				if (list.Count <= 0)
				{
					continue;
				}
				// The property type must be constructible, implement IList and have one generic
				// argument. Otherwise the throw lands in the catch and the property stays unset.
				object value = Activator.CreateInstance(propertyInfo.PropertyType);
				foreach (string item in list)
				{
					object obj3 = Deserialize(Encoding.UTF8.GetBytes(item.ToString()), propertyInfo.PropertyType.GetGenericArguments()[0]);
					((IList)value).Add(obj3);
				}
				propertyInfo.SetValue(obj, value, null);
			}
			catch
			{
			}
		}
		return obj;
	}

	/// <summary>
	/// Returns the text from name.Length + 3 characters past the key match until the brace depth
	/// returns to zero, including the closing brace. For example, {"a":1} is returned whole. A
	/// missing key gives an empty string.
	/// </summary>
	internal static string ExtractObjectJson(string json, string name)
	{
		StringBuilder stringBuilder = new StringBuilder();
		try
		{
			int num = json.IndexOf(StringTable.GetString2(-231433990) + name + StringTable.GetString2(-231295739), StringComparison.Ordinal);
			if (num >= 0)
			{
				int i = num + name.Length + 3;
				int num2 = 0;
				for (; i < json.Length; i++)
				{
					if (json[i] == '{')
					{
						num2++;
					}
					if (json[i] == '}')
					{
						num2--;
					}
					stringBuilder.Append(json[i]);
					// Stops as soon as depth drops back to zero, so trailing text is never copied.
					if (num2 <= 0)
					{
						break;
					}
				}
			}
		}
		catch
		{
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Tracks bracket depth and brace depth separately. Characters are buffered only inside braces,
	/// and each object is emitted when its braces close. For example, [{"x":1},{"x":2}] yields
	/// {"x":1} and {"x":2}. Commas and non-object elements are skipped.
	/// </summary>
	internal static List<string> ExtractObjectList(string json, string name)
	{
		List<string> list = new List<string>();
		try
		{
			int num = json.IndexOf(StringTable.GetString2(-231433990) + name + StringTable.GetString2(-231295713), StringComparison.Ordinal);
			if (num >= 0)
			{
				int num2 = num + name.Length + 3;
				int num3 = 0;
				int num4 = 0;
				StringBuilder stringBuilder = new StringBuilder();
				for (; num2 < json.Length; num2++)
				{
					if (json[num2] == '[')
					{
						num3++;
					}
					if (json[num2] == ']')
					{
						num3--;
					}
					if (json[num2] == '{')
					{
						num4++;
					}
					if (json[num2] == '}')
					{
						num4--;
					}
					if (num4 > 0)
					{
						stringBuilder.Append(json[num2]);
					}
					if (num4 <= 0 && stringBuilder.Length > 0)
					{
						stringBuilder.Append(json[num2]);
						list.Add(stringBuilder.ToString());
						stringBuilder = new StringBuilder();
					}
					// The loop ends once the bracket depth falls to zero or below, i.e. after the
					// array closes.
					if (num3 <= 0)
					{
						break;
					}
				}
			}
		}
		catch
		{
		}
		return list;
	}

	/// <summary>
	/// One property name maps to a fixed key. Every other name has its first character lower-cased,
	/// so "FirstName" becomes "firstName".
	/// </summary>
	private static string ToJsonName(string propertyName)
	{
		if (propertyName == StringTable.GetString2(-231295727))
		{
			return StringTable.GetString2(-231295517);
		}
		return char.ToLowerInvariant(propertyName[0]) + propertyName.Substring(1);
	}
}
