/*
 * Fills objects from JSON text by pattern matching instead of a full parser. BindBytes creates the
 * target type and, for each public property, looks up its camel-cased key as a scalar by regular
 * expression. Failing that, it takes an object via ExtractBlock or an array of objects via
 * ExtractList and binds those recursively. A failure on one property is swallowed and leaves that
 * property at its default. ParseDictionary separately turns a flat object into name/value pairs
 * typed by trial parsing.
 */
using System;
using System.Text;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Data;
using Aspose.Cells;
using System.Collections;

internal sealed class JsonSerializer
{
	public static object BindText(string text, Type type)
	{
		return BindBytes(Encoding.UTF8.GetBytes(text), type);
	}

	public static object BindBytes(byte[] bytes, Type type)
	{
		// The target type needs a public parameterless constructor; a throw here is outside the
		// per-property catch and reaches the caller.
		object result = Activator.CreateInstance(type);
		foreach(PropertyInfo propertyInfo in type.GetProperties())
		{
			try
			{
				string jsonName = ToJsonName(propertyInfo.Name);
				// Matches a quoted string (lazily, up to the first closing quote), an unsigned
				// number, or a literal. Negative numbers, objects and arrays fall through to the
				// block and list paths below.
				string pattern = "\\\"" + jsonName + "\\\":\\s*(\\\".*?\\\"|\\d+\\.?\\d*|true|false|null)";
				// The bytes are decoded again for each property, and each search takes the first
				// occurrence of the key anywhere in the text, nested objects included.
				string s = Encoding.UTF8.GetString(bytes);
				Match match = Regex.Match(s, pattern);
				if (match.Success)
				{
					string text = match.Groups[1].Value;
					if ((text.StartsWith("\"", StringComparison.Ordinal)) && (text.EndsWith("\"", StringComparison.Ordinal)))
					{
						text = text.Substring(1, text.Length - 2);
					}
					else
					{
						int num2;
						// Unquoted text is normalised by trying int, long, decimal, bool and
						// DateTime in turn and rewriting the first hit in the current culture,
						// e.g. 007 becomes 7 and true becomes True; the literal null becomes a
						// null string.
						if (int.TryParse(text, out num2))
						{
							text = num2.ToString();
						}
						else
						{
							long num3;
							if (long.TryParse(text, out num3))
							{
								text = num3.ToString();
							}
							else
							{
								decimal num4;
								if (decimal.TryParse(text, out num4))
								{
									text = num4.ToString();
								}
								else
								{
									bool flag;
									if (bool.TryParse(text, out flag))
									{
										text = flag.ToString();
									}
									else
									{
										DateTime dateTime;
										if (DateTime.TryParse(text, out dateTime))
										{
											text = dateTime.ToString();
										}
										else if (text.Equals("null", StringComparison.OrdinalIgnoreCase))
										{
											text = null;
										}
									}
								}
							}
						}
					}
					// Only string, int, long, decimal, bool, DateTime and Guid properties,
					// nullable or not, take a scalar; text that fails to parse for the type leaves
					// the property unset.
					Type propertyType = propertyInfo.PropertyType;
					if (propertyType == typeof(string))
					{
						propertyInfo.SetValue(result, text, null);
					}
					else if (propertyType == typeof(int) || propertyType == typeof(int?))
					{
						int num5;
						if (int.TryParse(text, out num5))
						{
							propertyInfo.SetValue(result, num5, null);
						}
					}
					else if (propertyType == typeof(long) || propertyType == typeof(long?))
					{
						long num6;
						if (long.TryParse(text, out num6))
						{
							propertyInfo.SetValue(result, num6, null);
						}
					}
					else if (propertyType == typeof(decimal) || propertyType == typeof(decimal?))
					{
						decimal num7;
						if (decimal.TryParse(text, out num7))
						{
							propertyInfo.SetValue(result, num7, null);
						}
					}
					else if (propertyType == typeof(bool) || propertyType == typeof(bool?))
					{
						bool flag = false;
						if (bool.TryParse(text, out flag))
						{
							propertyInfo.SetValue(result, flag, null);
						}
					}
					else if (propertyType == typeof(DateTime) || propertyType == typeof(DateTime?))
					{
						DateTime dateTime2;
						if (DateTime.TryParse(text, out dateTime2))
						{
							propertyInfo.SetValue(result, dateTime2, null);
						}
					}
					else
					{
						Guid guid;
						if ((propertyType == typeof(Guid) || propertyType == typeof(Guid?)) && hfu.bhkg(text, out guid))
						{
							propertyInfo.SetValue(result, guid, null);
						}
					}
				}
				else
				{
					string block = ExtractBlock(s, jsonName);
					if (!string.IsNullOrEmpty(block))
					{
						object obj = BindBytes(Encoding.UTF8.GetBytes(block.ToString()), propertyInfo.PropertyType);
						propertyInfo.SetValue(result, obj, null);
					}
					else
					{
						List<string> list = ExtractList(s, jsonName);
						if (list.Count > 0)
						{
							// The property type must be creatable and implement IList, and its
							// first generic argument gives the element type that each extracted
							// object is bound to.
							object obj2 = Activator.CreateInstance(propertyInfo.PropertyType);
							foreach(string text2 in list)
							{
								object value = BindBytes(Encoding.UTF8.GetBytes(text2.ToString()), propertyInfo.PropertyType.GetGenericArguments()[0]);
								((IList)obj2).Add(value);
							}
							propertyInfo.SetValue(result, obj2, null);
						}
					}
				}
			}
			catch
			{
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the text from the opening brace after "name": through the brace that closes it, or
	/// an empty string when the name is absent or its value is not an object. Braces inside
	/// string values are counted as well.
	/// </summary>
	internal static string ExtractBlock(string json, string name)
	{
		StringBuilder stringBuilder = new StringBuilder();
		try
		{
			int num = json.IndexOf("\"" + name + "\":", StringComparison.Ordinal);
			if (num >= 0)
			{
				// Skips the key's two quotes and the colon; for name "a" the key "\"a\": spans 4
				// characters, so i = num + 1 + 3. Whitespace after the colon is skipped, and
				// when no opening brace follows, the result is empty.
				int i = num + name.Length + 3;
				while (i < json.Length && char.IsWhiteSpace(json[i]))
				{
					i++;
				}
				if (i >= json.Length || json[i] != '{')
				{
					return string.Empty;
				}
				// num2 is the brace depth; appending stops with the brace that brings it back to
				// 0, so for {"x":{"y":1}} the whole text is returned.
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

	internal static List<string> ExtractList(string json, string name)
	{
		List<string> list = new List<string>();
		try
		{
			int num = json.IndexOf("\"" + name + "\":", StringComparison.Ordinal);
			if (num >= 0)
			{
				// Unlike ExtractBlock, no whitespace is skipped: if the first character after the
				// colon is not '[', the depth is 0 and the loop ends with an empty list.
				int i = num + name.Length + 3;
				int num2 = 0;
				int num3 = 0;
				StringBuilder stringBuilder = new StringBuilder();
				for (; i < json.Length; i++)
				{
					if (json[i] == '[')
					{
						num2++;
					}
					if (json[i] == ']')
					{
						num2--;
					}
					if (json[i] == '{')
					{
						num3++;
					}
					if (json[i] == '}')
					{
						num3--;
					}
					// Characters are collected while the brace depth num3 is above 0, and the
					// brace that returns it to 0 completes one element, so [{"a":1},{"b":2}]
					// yields two strings.
					if (num3 > 0)
					{
						stringBuilder.Append(json[i]);
					}
					if (num3 <= 0 && stringBuilder.Length > 0)
					{
						stringBuilder.Append(json[i]);
						list.Add(stringBuilder.ToString());
						stringBuilder = new StringBuilder();
					}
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
		return list;
	}

	public static Dictionary<string, object> ParseDictionary(string jsonString)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		if (string.IsNullOrEmpty(jsonString))
		{
			return dictionary;
		}
		string text = jsonString.Trim();
		if (text.StartsWith("{"))
		{
			text = text.Substring(1);
		}
		if (text.EndsWith("}"))
		{
			text = text.Substring(0, text.Length - 1);
		}
		// The text is cut at every comma regardless of quotes or nesting, and each piece only at
		// its first colon, so a value such as 12:30 keeps its later colon.
		string[] array = text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		foreach(string text2 in array)
		{
			int num = text2.IndexOf(':');
			if (num >= 0)
			{
				string name = text2.Substring(0, num).Trim().Trim('\"');
				string text3 = text2.Substring(num + 1).Trim();
				if (text3.StartsWith("\"") && text3.EndsWith("\""))
				{
					text3 = text3.Substring(1, text3.Length - 2);
				}
				object b = text3;
				int val;
				// Values are typed by trying int, long, double, bool and DateTime in order, e.g.
				// 42 gives an int, 3000000000 a long and 1.5 a double. Other text stays a string,
				// null becomes null, and a repeated key keeps the last value.
				if (int.TryParse(text3, out val))
				{
					b = val;
				}
				else
				{
					long val2;
					if (long.TryParse(text3, out val2))
					{
						b = val2;
					}
					else
					{
						double val3;
						if (double.TryParse(text3, out val3))
						{
							b = val3;
						}
						else
						{
							bool val4;
							if (bool.TryParse(text3, out val4))
							{
								b = val4;
							}
							else
							{
								DateTime val5;
								if (DateTime.TryParse(text3, out val5))
								{
									b = val5;
								}
								else if (text3.Equals("null", StringComparison.OrdinalIgnoreCase))
								{
									b = null;
								}
							}
						}
					}
				}
				dictionary[name] = b;
			}
		}
		return dictionary;
	}

	/// <summary>
	/// Lower-cases the first character, e.g. FirstName gives firstName, but UID maps to uid. An
	/// empty name throws on name[0], which BindBytes catches.
	/// </summary>
	private static string ToJsonName(string name)
	{
		if (name == "UID")
		{
			return "uid";
		}
		return char.ToLowerInvariant(name[0]) + name.Substring(1);
	}
}
