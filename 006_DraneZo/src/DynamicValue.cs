/*
 * Wraps one value of varying kind (text, number, date, node, key/value pair, map or array) and
 * lets callers ask which kinds it holds before reading them. A string passed to the string
 * constructor is parsed at once, so one value can report several kinds: "42" is a string, an int
 * and a double. Arrays and maps hold nested DynamicValues, built recursively through the object
 * constructor. ToString and ToStringWith take the first kind present in a fixed order and show
 * only the first element of a container, while FormatValue renders containers in full through the
 * Format helpers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

internal sealed class DynamicValue
{
    private string stringValue;
    private int intValue;
    private double doubleValue;
    private DateTime dateValue;
    private Address2 node;
    private KeyValuePair<string, DynamicValue> pair;
    private Address2[] nodeArray;
    private DynamicValue[] array;
    private XmlNode xmlNode;
    private Dictionary<string, DynamicValue> map = null;
    /// <summary>
    /// These flags record which value-typed fields were set, because their defaults (0, 0.0,
    /// DateTime.MinValue) can't mark absence the way null does for the reference-typed fields.
    /// </summary>
    private bool hasInt = false;
    private bool hasDouble = false;
    private bool hasDate = false;
    private bool hasPair = false;

    /// <summary>
    /// Keeps the raw text and also tries to read it as an int, a double and a date, so several Has
    /// checks can be true for one string.
    /// </summary>
    public DynamicValue(string value)
    {
        stringValue = value;
        ParseScalars(value);
    }

    public DynamicValue(int value)
    {
        intValue = value;
        hasInt = true;
    }

    public DynamicValue(double value)
    {
        doubleValue = value;
        hasDouble = true;
    }

    internal DynamicValue(XmlNode value)
    {
        xmlNode = value;
    }

    public DynamicValue(DateTime value)
    {
        dateValue = value;
        hasDate = true;
    }

    public DynamicValue(DynamicValue[] value)
    {
        array = value;
    }

    internal DynamicValue(Address2 value)
    {
        node = value;
    }

    internal DynamicValue(Address2[] value)
    {
        nodeArray = value;
    }

    internal DynamicValue(KeyValuePair<string, DynamicValue> value)
    {
        pair = value;
        hasPair = true;
    }

    internal DynamicValue(KeyValuePair<string, DynamicValue>[] value)
    {
        FillMap(value);
    }

    /// <summary>
    /// Order of checks matters: int[] and string[] are also Array, and string[] is also object[] by
    /// array covariance, so the specific cases must come before object[] and Array. Unlike the
    /// string constructor, text arriving here is stored without parsing, so "42" passed as object
    /// leaves HasInt false.
    /// </summary>
    internal DynamicValue(object value)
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
        else if (value is Address2)
        {
            node = (Address2)value;
        }
        else if (value is Address2[])
        {
            nodeArray = (Address2[])value;
        }
        else if (value is KeyValuePair<string, DynamicValue>)
        {
            pair = (KeyValuePair<string, DynamicValue>)value;
            hasPair = true;
        }
        else if (value is KeyValuePair<string, DynamicValue>[])
        {
            FillMap((KeyValuePair<string, DynamicValue>[])value);
        }
        else if (value is int[])
        {
            FillArray<int>(value as int[]);
        }
        else if (value is string[])
        {
            FillArray<string>(value as string[]);
        }
        else if (value is object[])
        {
            FillArray<object>(value as object[]);
        }
        else if (value is Array)
        {
            Array items = value as Array;
            array = new DynamicValue[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                array[i] = new DynamicValue(items.GetValue(i));
            }
        }
        else
        {
            throw new ArgumentException(StringDecoder2.GetString(1581222111));
        }
    }

    /// <summary>
    /// Each TryParse runs on its own: int uses the current culture, while double and date use the
    /// invariant culture. A failed parse writes a default value into its field but leaves its flag
    /// false.
    /// </summary>
    private void ParseScalars(string value)
    {
        if (int.TryParse(value, out intValue))
        {
            hasInt = true;
        }
        if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out doubleValue))
        {
            hasDouble = true;
        }
        if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateValue))
        {
            hasDate = true;
        }
    }

    /// <summary>
    /// A repeated key overwrites the earlier entry, so the map can end up with fewer entries than
    /// the input array.
    /// </summary>
    private void FillMap(KeyValuePair<string, DynamicValue>[] entries)
    {
        map = new Dictionary<string, DynamicValue>();
        foreach (KeyValuePair<string, DynamicValue> entry in entries)
        {
            map[entry.Key] = entry.Value;
        }
    }

    /// <summary>
    /// Boxes each element and sends it through the object constructor, so nested arrays become
    /// nested DynamicValues and a null element throws ArgumentException.
    /// </summary>
    private void FillArray<T>(T[] items)
    {
        array = new DynamicValue[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            array[i] = new DynamicValue((object)items[i]);
        }
    }

    public bool HasString()
    {
        return stringValue != null;
    }

    public bool HasInt()
    {
        return hasInt;
    }

    public bool HasDouble()
    {
        return hasDouble;
    }

    public bool HasDate()
    {
        return hasDate;
    }

    public bool HasNode()
    {
        return (object)node != null;
    }

    public bool HasPair()
    {
        return hasPair;
    }

    public bool HasXmlNode()
    {
        return xmlNode != null;
    }

    public bool HasMap()
    {
        return map != null;
    }

    public bool HasNodeArray()
    {
        return nodeArray != null;
    }

    public bool HasArray()
    {
        return array != null;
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

    public DynamicValue[] GetArray()
    {
        return array;
    }

    public XmlNode GetXmlNode()
    {
        return xmlNode;
    }

    public Address2[] GetNodeArray()
    {
        return nodeArray;
    }

    public Address2 GetNode()
    {
        return node;
    }

    public KeyValuePair<string, DynamicValue> GetPair()
    {
        return pair;
    }

    /// <summary>
    /// Copies the map into a new array in dictionary enumeration order; changing the returned array
    /// leaves the map untouched.
    /// </summary>
    public KeyValuePair<string, DynamicValue>[] GetPairArray()
    {
        if (map == null)
        {
            return null;
        }
        int index = 0;
        KeyValuePair<string, DynamicValue>[] result = new KeyValuePair<string, DynamicValue>[map.Count];
        foreach (KeyValuePair<string, DynamicValue> entry in map)
        {
            result[index++] = entry;
        }
        return result;
    }

    public Dictionary<string, DynamicValue> GetMap()
    {
        return map;
    }

    /// <summary>
    /// Checks kinds in a fixed order, so a parsed string always renders as its original text rather
    /// than as its number. Unlike ToString, it renders pairs, maps and arrays in full, with their
    /// nested values formatted recursively.
    /// </summary>
    internal string FormatValue()
    {
        if (HasString())
        {
            return stringValue;
        }
        if (HasInt())
        {
            return intValue.ToString();
        }
        if (HasDouble())
        {
            return doubleValue.ToString();
        }
        if (HasDate())
        {
            return dateValue.ToString();
        }
        // A node array has no element-wise formatting, so Array.ToString yields only the array's
        // type name.
        if (HasNodeArray())
        {
            return GetNodeArray().ToString();
        }
        if (HasPair())
        {
            return Format(GetPair());
        }
        if (HasMap())
        {
            return Format(GetPairArray());
        }
        if (HasArray())
        {
            return Format(GetArray());
        }
        // A value holding only an XML node or a single Address2 node matches none of the cases
        // above and renders as this type's name.
        return base.ToString();
    }

    /// <summary>
    /// Same order as FormatValue, but a pair yields only its value, and a map or array yields only
    /// its first element's text, or an empty string when empty; e.g. an array holding 5 and 6
    /// prints "5".
    /// </summary>
    public override string ToString()
    {
        if (HasString())
        {
            return stringValue;
        }
        if (HasInt())
        {
            return intValue.ToString();
        }
        if (HasDouble())
        {
            return doubleValue.ToString();
        }
        if (HasDate())
        {
            return dateValue.ToString();
        }
        if (HasNodeArray())
        {
            return GetNodeArray().ToString();
        }
        if (HasPair())
        {
            return GetPair().Value.ToString();
        }
        if (HasMap())
        {
            // Each GetPairArray call copies the map again; which entry counts as first depends on
            // dictionary enumeration order.
            if (GetPairArray().Length != 0)
            {
                return GetPairArray()[0].Value.ToString();
            }
            return string.Empty;
        }
        if (HasArray())
        {
            if (GetArray().Length != 0)
            {
                return GetArray()[0].ToString();
            }
            return string.Empty;
        }
        return base.ToString();
    }

    /// <summary>
    /// The separator goes only between items, so an empty array yields just the opening and closing
    /// strings.
    /// </summary>
    private string Format(DynamicValue[] values)
    {
        string result = StringDecoder2.GetString(1580709942);
        for (int i = 0; i < values.Length; i++)
        {
            if (i > 0)
            {
                result += StringDecoder2.GetString(1580704150);
            }
            result += values[i].FormatValue();
        }
        result += StringDecoder2.GetString(1580709332);
        return result;
    }

    private string Format(KeyValuePair<string, DynamicValue>[] entries)
    {
        string result = StringDecoder2.GetString(1580709942);
        for (int i = 0; i < entries.Length; i++)
        {
            if (i > 0)
            {
                result += StringDecoder2.GetString(1580704150);
            }
            result += Format(entries[i]);
        }
        result += StringDecoder2.GetString(1580709332);
        return result;
    }

    /// <summary>
    /// Calls FormatValue on the entry's Value directly, so the Value must not be null.
    /// </summary>
    private string Format(KeyValuePair<string, DynamicValue> entry)
    {
        return entry.Key + StringDecoder2.GetString(1581222114) + entry.Value.FormatValue();
    }

    /// <summary>
    /// Follows ToString's order and first-element rule, but passes the provider to Convert.ToString
    /// for scalars and down to nested values, so a double like 1.5 prints with the provider's
    /// decimal separator.
    /// </summary>
    public string ToStringWith(IFormatProvider provider)
    {
        if (HasString())
        {
            return Convert.ToString(stringValue, provider);
        }
        if (HasInt())
        {
            return Convert.ToString(intValue, provider);
        }
        if (HasDouble())
        {
            return Convert.ToString(doubleValue, provider);
        }
        if (HasDate())
        {
            return Convert.ToString(dateValue, provider);
        }
        if (HasNodeArray())
        {
            return GetNodeArray().ToString();
        }
        if (HasPair())
        {
            return GetPair().Value.ToStringWith(provider);
        }
        if (HasMap())
        {
            KeyValuePair<string, DynamicValue>[] entries = GetPairArray();
            if (entries.Length == 0)
            {
                return string.Empty;
            }
            return entries[0].Value.ToStringWith(provider);
        }
        if (HasArray())
        {
            if (GetArray().Length == 0)
            {
                return string.Empty;
            }
            return GetArray()[0].ToStringWith(provider);
        }
        return base.ToString();
    }

    /// <summary>
    /// These implicit conversions let plain values stand where a DynamicValue is expected; a string
    /// goes through scalar parsing.
    /// </summary>
    public static implicit operator DynamicValue(string value)
    {
        return new DynamicValue(value);
    }

    public static implicit operator DynamicValue(int value)
    {
        return new DynamicValue(value);
    }

    public static implicit operator DynamicValue(double value)
    {
        return new DynamicValue(value);
    }

    public static implicit operator DynamicValue(DateTime value)
    {
        return new DynamicValue(value);
    }

    /// <summary>
    /// The cast to object selects the general constructor, which expands the array element by
    /// element.
    /// </summary>
    public static implicit operator DynamicValue(object[] value)
    {
        return new DynamicValue((object)value);
    }

    public static explicit operator DynamicValue[](DynamicValue value)
    {
        if (value == null)
        {
            return null;
        }
        return value.GetArray();
    }

    /// <summary>
    /// DynamicValue[] converts to object[] by array covariance, so this returns the stored array
    /// itself, and writing a non-DynamicValue into it throws ArrayTypeMismatchException.
    /// </summary>
    public static explicit operator object[](DynamicValue value)
    {
        if (value == null)
        {
            return null;
        }
        object[] items = value.GetArray();
        return items;
    }

    /// <summary>
    /// Returns only the stored text, so a value built from a number converts to null.
    /// </summary>
    public static explicit operator string(DynamicValue value)
    {
        if (value == null)
        {
            return null;
        }
        return value.GetString();
    }

    /// <summary>
    /// Null throws here because a KeyValuePair is a struct and can't be null; a value that holds no
    /// pair yields the default pair with a null key.
    /// </summary>
    public static explicit operator KeyValuePair<string, DynamicValue>(DynamicValue value)
    {
        if (value == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580704460));
        }
        return value.GetPair();
    }

    public static explicit operator KeyValuePair<string, DynamicValue>[](DynamicValue value)
    {
        if (value == null)
        {
            return null;
        }
        return value.GetPairArray();
    }
}
