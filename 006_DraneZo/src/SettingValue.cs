/*
 * Holds a setting as one of several kinds: text, int, double, date, AttributeEntry, AttributeEntry
 * array, nested array, pair, dictionary or XML node. The Is methods report which kinds are set,
 * and text can set several at once. ToString, ToFormattedString and ToCultureString test the kinds
 * in the same fixed order (string, int, double, date, object array, pair, dictionary, array), and
 * the first match decides the output. Values with no kind set fall back to object.ToString.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;


internal sealed class SettingValue
{
	private string stringValue;
	private int intValue;
	private double doubleValue;
	private DateTime dateValue;
	private AttributeEntry objectValue;
	private KeyValuePair<string, SettingValue> pairValue;
	private AttributeEntry[] objectArrayValue;
	private SettingValue[] arrayValue;
	private Dictionary<string, SettingValue> dictionaryValue;
	private XmlNode xmlNode;
	/// <summary>
	/// Value-type fields cannot be null, so these flags mark whether they hold a value. Reference
	/// kinds are detected by a null test instead.
	/// </summary>
	private bool hasInt = false;
	private bool hasDouble = false;
	private bool hasDate = false;
	private bool hasPair = false;
	public SettingValue(string text)
	{
		stringValue = text;
		// Text also sets numeric and date kinds when parsing succeeds: "42" is string, int and
		// double, while "3.5" is string and double only. Null text sets no kind at all, since
		// every TryParse fails.
		ParseString(text);
	}

	public SettingValue(int value)
	{
		intValue = value;
		hasInt = true;
	}

	public SettingValue(double value)
	{
		doubleValue = value;
		hasDouble = true;
	}

	internal SettingValue(XmlNode node)
	{
		// Sets no other kind, so only HasXmlNode reports it, and the string conversions fall back
		// to object.ToString.
		xmlNode = node;
	}

	public SettingValue(DateTime value)
	{
		dateValue = value;
		hasDate = true;
	}

	public SettingValue(SettingValue[] values)
	{
		arrayValue = values;
	}

	internal SettingValue(AttributeEntry value)
	{
		objectValue = value;
	}

	internal SettingValue(AttributeEntry[] values)
	{
		objectArrayValue = values;
	}

	internal SettingValue(KeyValuePair<string, SettingValue> pair)
	{
		pairValue = pair;
		hasPair = true;
	}

	internal SettingValue(KeyValuePair<string, SettingValue>[] pairs)
	{
		SetDictionary(pairs);
	}

	/// <summary>
	/// Dispatches on the runtime type. string[] is tested before object[] because array covariance
	/// makes every string[] an object[] too. Any other array, such as double[], is wrapped element
	/// by element through GetValue. Null matches no branch and throws.
	/// </summary>
	internal SettingValue(object value)
	{
		if (value is string)
		{
			stringValue = value as string;
		}
		else if (value is int)
		{
			intValue = (int)value;
			hasInt = true;
		}
		else if (value is double)
		{
			doubleValue = (double)value;
			hasDouble = true;
		}
		else if (value is DateTime)
		{
			dateValue = (DateTime)value;
			hasDate = true;
		}
		else if (value is AttributeEntry)
		{
			objectValue = (AttributeEntry)value;
		}
		else if (value is AttributeEntry[])
		{
			objectArrayValue = (AttributeEntry[])value;
		}
		else if (value is KeyValuePair<string, SettingValue>)
		{
			pairValue = (KeyValuePair<string, SettingValue>)value;
			hasPair = true;
		}
		else if (value is KeyValuePair<string, SettingValue>[])
		{
			SetDictionary((KeyValuePair<string, SettingValue>[])value);
		}
		else if (value is int[])
		{
			SetArray((int[])value);
		}
		else if (value is string[])
		{
			SetArray((string[])value);
		}
		else if (value is object[])
		{
			SetArray((object[])value);
		}
		else
		{
			if (!(value is Array))
			{
				throw new ArgumentException("BadArgsType");
			}

			Array array = (Array)value;
			arrayValue = new SettingValue[array.Length];
			for (int i = 0; i < array.Length; i++)
			{
				// Each boxed element comes back through this constructor, so nested arrays become
				// nested SettingValue arrays.
				arrayValue[i] = new SettingValue(array.GetValue(i));
			}
		}
	}

	private void ParseString(string text)
	{
		// int.TryParse uses the current culture, while the double and date parses use the
		// invariant culture. A failed parse leaves 0 or default in the field.
		if (int.TryParse(text, out intValue))
		{
			hasInt = true;
		}

		// NumberStyles.Any accepts thousands separators and exponents: "1,000" parses as the
		// double 1000 but fails the int parse.
		if (double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out doubleValue))
		{
			hasDouble = true;
		}

		if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateValue))
		{
			hasDate = true;
		}
	}

	private void SetDictionary(KeyValuePair<string, SettingValue>[] pairs)
	{
		dictionaryValue = new Dictionary<string, SettingValue>();
		foreach (KeyValuePair<string, SettingValue> keyValuePair in pairs)
		{
			// Assignment rather than Add, so a repeated key keeps its last value: ("a",1) then
			// ("a",2) leaves 2.
			dictionaryValue[keyValuePair.Key] = keyValuePair.Value;
		}
	}

	private void SetArray<T>(T[] values)
	{
		arrayValue = new SettingValue[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			// values[i] is typed T, so it binds to the object constructor, and each element is
			// dispatched by its runtime type.
			arrayValue[i] = new SettingValue(values[i]);
		}
	}

	public bool IsString()
	{
		return stringValue != null;
	}

	public bool IsInt()
	{
		return hasInt;
	}

	public bool IsDouble()
	{
		return hasDouble;
	}

	public bool IsDate()
	{
		return hasDate;
	}

	public bool IsObject()
	{
		// The cast to object forces a reference comparison and bypasses any == operator defined on
		// AttributeEntry.
		return (object)objectValue != null;
	}

	public bool IsPair()
	{
		return hasPair;
	}

	public bool HasXmlNode()
	{
		return xmlNode != null;
	}

	public bool IsDictionary()
	{
		return dictionaryValue != null;
	}

	public bool IsObjectArray()
	{
		return objectArrayValue != null;
	}

	public bool IsArray()
	{
		return arrayValue != null;
	}

	public string GetString()
	{
		return stringValue;
	}

	public int GetInt()
	{
		return intValue;
	}

	public double GetDouble()
	{
		return doubleValue;
	}

	public DateTime GetDate()
	{
		return dateValue;
	}

	public SettingValue[] GetArray()
	{
		return arrayValue;
	}

	public XmlNode GetXmlNode()
	{
		return xmlNode;
	}

	public AttributeEntry[] GetObjectArray()
	{
		return objectArrayValue;
	}

	public AttributeEntry GetObject()
	{
		return objectValue;
	}

	public KeyValuePair<string, SettingValue> GetPair()
	{
		return pairValue;
	}

	public KeyValuePair<string, SettingValue>[] GetDictionaryPairs()
	{
		if (dictionaryValue == null)
		{
			return null;
		}

		int index = 0;
		// Builds a new array on every call, in the dictionary's enumeration order.
		KeyValuePair<string, SettingValue>[] array = new KeyValuePair<string, SettingValue>[dictionaryValue.Count];
		foreach (KeyValuePair<string, SettingValue> keyValuePair in dictionaryValue)
		{
			array[index++] = keyValuePair;
		}
		return array;
	}

	public Dictionary<string, SettingValue> GetDictionary()
	{
		return dictionaryValue;
	}

	/// <summary>
	/// Renders compound kinds in full and recursively: an array holding 1 and "x" gives "[1, x]",
	/// and a pair gives "key = value".
	/// </summary>
	internal string ToFormattedString()
	{
		if (IsString())
		{
			return stringValue;
		}
		if (IsInt())
		{
			return intValue.ToString();
		}
		if (IsDouble())
		{
			return doubleValue.ToString();
		}
		if (IsDate())
		{
			return dateValue.ToString();
		}
		if (IsObjectArray())
		{
			return GetObjectArray().ToString();
		}
		if (IsPair())
		{
			return Format(GetPair());
		}
		if (IsDictionary())
		{
			return Format(GetDictionaryPairs());
		}
		if (IsArray())
		{
			return Format(GetArray());
		}
		return base.ToString();
	}

	/// <summary>
	/// Reduces compound kinds to one scalar: a pair yields its value, while a dictionary or array
	/// yields only its first element ([7, 8] gives "7"), or an empty string when empty.
	/// </summary>
	public override string ToString()
	{
		if (IsString())
		{
			return stringValue;
		}
		if (IsInt())
		{
			return intValue.ToString();
		}
		if (IsDouble())
		{
			return doubleValue.ToString();
		}
		if (IsDate())
		{
			return dateValue.ToString();
		}
		if (IsObjectArray())
		{
			return GetObjectArray().ToString();
		}
		if (IsPair())
		{
			return GetPair().Value.ToString();
		}
		if (IsDictionary())
		{
			if (GetDictionaryPairs().Length != 0)
			{
				return GetDictionaryPairs()[0].Value.ToString();
			}
			return string.Empty;
		}
		else
		{
			if (!IsArray())
			{
				return base.ToString();
			}
			if (GetArray().Length != 0)
			{
				return GetArray()[0].ToString();
			}
			return string.Empty;
		}
	}

	private string Format(SettingValue[] values)
	{
		string result = "[";
		for (int i = 0; i < values.Length; i++)
		{
			if (i > 0)
			{
				result += ", ";
			}
			result += values[i].ToFormattedString();
		}
		result += "]";
		return result;
	}

	private string Format(KeyValuePair<string, SettingValue>[] pairs)
	{
		string result = "[";
		for (int i = 0; i < pairs.Length; i++)
		{
			if (i > 0)
			{
				result += ", ";
			}
			result += Format(pairs[i]);
		}
		result += "]";
		return result;
	}

	private string Format(KeyValuePair<string, SettingValue> pair)
	{
		return pair.Key + " = " + pair.Value.ToFormattedString();
	}

	/// <summary>
	/// Follows the same order as ToString, but numbers and dates go through the provider: 1.5 under
	/// a culture that uses a comma as decimal separator gives "1,5".
	/// </summary>
	public string ToCultureString(IFormatProvider provider)
	{
		if (IsString())
		{
			return Convert.ToString(stringValue, provider);
		}
		if (IsInt())
		{
			return Convert.ToString(intValue, provider);
		}
		if (IsDouble())
		{
			return Convert.ToString(doubleValue, provider);
		}
		if (IsDate())
		{
			return Convert.ToString(dateValue, provider);
		}
		if (IsObjectArray())
		{
			return GetObjectArray().ToString();
		}
		if (IsPair())
		{
			return GetPair().Value.ToCultureString(provider);
		}
		if (IsDictionary())
		{
			if (GetDictionaryPairs().Length != 0)
			{
				return GetDictionaryPairs()[0].Value.ToCultureString(provider);
			}
			return string.Empty;
		}
		if (IsArray())
		{
			if (GetArray().Length != 0)
			{
				return GetArray()[0].ToCultureString(provider);
			}
			return string.Empty;
		}
		return base.ToString();
	}

	public static implicit operator SettingValue(string value)
	{
		return new SettingValue(value);
	}

	public static implicit operator SettingValue(int value)
	{
		return new SettingValue(value);
	}

	public static implicit operator SettingValue(double value)
	{
		return new SettingValue(value);
	}

	public static implicit operator SettingValue(DateTime value)
	{
		return new SettingValue(value);
	}

	/// <summary>
	/// Casting to object routes the array through the dispatching constructor, so each element gets
	/// its own kind.
	/// </summary>
	public static implicit operator SettingValue(object[] value)
	{
		return new SettingValue((object)value);
	}

	public static explicit operator SettingValue[](SettingValue value)
	{
		if (value == null)
		{
			return null;
		}

		SettingValue[] array = value.GetArray();
		return array;
	}

	public static explicit operator object[](SettingValue value)
	{
		if (value == null)
		{
			return null;
		}

		// SettingValue[] converts to object[] by array covariance, so this returns the stored
		// array itself, not a copy. A non-array value yields null.
		object[] array = value.GetArray();
		return array;
	}

	public static explicit operator string(SettingValue value)
	{
		if (value == null)
		{
			return null;
		}

		string text = value.GetString();
		return text;
	}

	public static explicit operator KeyValuePair<string, SettingValue>(SettingValue value)
	{
		// A KeyValuePair cannot be null, so null throws here, unlike the other explicit
		// conversions. A non-pair value returns a default pair with null key and value.
		if (value == null)
		{
			throw new ArgumentException("NotPairValue");
		}

		KeyValuePair<string, SettingValue> keyValuePair = value.GetPair();
		return keyValuePair;
	}

	public static explicit operator KeyValuePair<string, SettingValue>[](SettingValue value)
	{
		if (value == null)
		{
			return null;
		}

		KeyValuePair<string, SettingValue>[] array = value.GetDictionaryPairs();
		return array;
	}
}
