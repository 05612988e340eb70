/*
 * Turns an object into JSON-like text by reflection. Sequences become bracketed lists, and other
 * objects become braces holding each public property. FormatValue picks the literal form of each
 * value and recurses back into ToJson for anything that is not a string, bool, int, long, float,
 * double or DateTime.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text;

internal sealed class ValueFormatter2
{
    /// <summary>
    /// Placed between sequence elements; object members use a literal comma instead.
    /// </summary>
    public static readonly char Separator = ',';

    /// <summary>
    /// Null gives an empty string, not "null". Generic types and arrays are treated as sequences, so a generic
    /// non-enumerable type would fail the cast.
    /// </summary>
    public static string ToJson(object value)
    {
        if (value == null)
        {
            return string.Empty;
        }
        Type type = value.GetType();
        if (type.IsGenericType || type.IsArray)
        {
            StringBuilder stringBuilder = new StringBuilder("[");
            foreach (object item in (IEnumerable)value)
            {
                stringBuilder.Append(FormatValue(item));
                stringBuilder.Append(Separator);
            }
            // Drops the comma after the last element; an empty sequence ends on '[' and so yields
            // [].
            if (stringBuilder[stringBuilder.Length - 1] == Separator)
            {
                stringBuilder.Remove(stringBuilder.Length - 1, 1);
            }
            stringBuilder.Append(']');
            return stringBuilder.ToString();
        }
        StringBuilder stringBuilder2 = new StringBuilder("{");
        // Example: an object with int property A = 1 and string property B = x yields
        // {"A":1,"B":"x"}; property names are written without escaping.
        PropertyInfo[] properties = type.GetProperties();
        for (int i = 0; i < properties.Length; i++)
        {
            PropertyInfo propertyInfo = properties[i];
            object propertyValue = propertyInfo.GetValue(value, null);
            stringBuilder2.AppendFormat("\"{0}\":{1}", propertyInfo.Name, FormatValue(propertyValue));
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
        // A nested null becomes the literal null, unlike the empty string that ToJson returns at
        // top level.
        if (value == null)
        {
            return "null";
        }
        if (value is string)
        {
            return "\"" + EscapeString(value.ToString()) + "\"";
        }
        if (value is bool)
        {
            // Lowercasing turns True and False into JSON's true and false.
            return value.ToString().ToLower();
        }
        if (value is int || value is long || value is float || value is double)
        {
            return value.ToString();
        }
        // Dates are quoted in a fixed 24-hour pattern without fractional seconds or time zone.
        if (value is DateTime)
        {
            return "\"" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss") + "\"";
        }
        // Other types, such as decimal, short, char or enums, go through ToJson and are written as
        // objects or sequences.
        return ToJson(value);
    }

    private static string EscapeString(string value)
    {
        StringBuilder stringBuilder = new StringBuilder();
        string text = value;
        foreach (char ch in text)
        {
            // Only backslash and double quote are escaped, each by a preceding backslash, so a"b
            // becomes a\"b; control characters such as newlines pass through unchanged.
            if (ch == '\\' || ch == '"')
            {
                stringBuilder.Append('\\');
            }
            stringBuilder.Append(ch);
        }
        return stringBuilder.ToString();
    }
}
