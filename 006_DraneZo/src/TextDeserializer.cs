/// <summary>
/// Fills a new instance of the requested type, made by Activator.CreateInstance, from JSON-like
/// text, searching for each public property on its own. Each property name gets its first character
/// lowercased, with one name mapped specially, and is set into a regex whose first group captures a
/// scalar. With no scalar match, a brace-balanced block is deserialized recursively into the
/// property type, or else each brace block inside a bracketed list becomes an element of a new list
/// of the generic argument type. A scalar loses its marker when one wraps both ends, then is parsed
/// into string, int, long, decimal, bool, DateTime or Guid, or their nullable forms; a failed
/// parse, another type or any exception leaves the property unset.
/// </summary>
internal sealed class TextDeserializer
{
    public static object Deserialize(string text, System.Type type)
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text);
        return Deserialize(bytes, type);
    }

    public static object Deserialize(byte[] data, System.Type type)
    {
        object obj = System.Activator.CreateInstance(type);
        foreach (System.Reflection.PropertyInfo propertyInfo in type.GetProperties())
        {
            try
            {
                string name = ToJsonName(propertyInfo.Name);
                string pattern = StringDecoder2.GetString(1579551760) + name + StringDecoder2.GetString(1579551787);
                string text = System.Text.Encoding.UTF8.GetString(data);
                System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(text, pattern);
                if (!match.Success)
                {
                    string block = ExtractTemplateBlock(text, name);
                    if (!string.IsNullOrEmpty(block))
                    {
                        object value = Deserialize(System.Text.Encoding.UTF8.GetBytes(block.ToString()), propertyInfo.PropertyType);
                        propertyInfo.SetValue(obj, value, null);
                    }
                    else
                    {
                        System.Collections.Generic.List<string> items = ExtractTemplateList(text, name);
                        if (items.Count > 0)
                        {
                            object list = System.Activator.CreateInstance(propertyInfo.PropertyType);
                            foreach (string item in items)
                            {
                                object element = Deserialize(System.Text.Encoding.UTF8.GetBytes(item.ToString()), propertyInfo.PropertyType.GetGenericArguments()[0]);
                                (list as System.Collections.IList).Add(element);
                            }
                            propertyInfo.SetValue(obj, list, null);
                        }
                    }
                    continue;
                }

                string text3 = match.Groups[1].Value;
                if (text3.StartsWith(StringDecoder2.GetString(1580700880), System.StringComparison.Ordinal)
                    && text3.EndsWith(StringDecoder2.GetString(1580700880), System.StringComparison.Ordinal))
                {
                    text3 = text3.Substring(1, text3.Length - 2);
                }
                else if (int.TryParse(text3, out var parsedInt))
                {
                    text3 = parsedInt.ToString();
                }
                else if (long.TryParse(text3, out var parsedLong))
                {
                    text3 = parsedLong.ToString();
                }
                else if (decimal.TryParse(text3, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var parsedDecimal))
                {
                    text3 = parsedDecimal.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (bool.TryParse(text3, out var parsedBool))
                {
                    text3 = parsedBool.ToString();
                }
                else if (System.DateTime.TryParse(text3, out var parsedDate))
                {
                    text3 = parsedDate.ToString();
                }
                else if (text3.Equals(StringDecoder2.GetString(1580709356), System.StringComparison.OrdinalIgnoreCase))
                {
                    text3 = null;
                }

                if (propertyInfo.PropertyType == typeof(string))
                {
                    propertyInfo.SetValue(obj, text3, null);
                    continue;
                }
                if (propertyInfo.PropertyType == typeof(int)
                    || propertyInfo.PropertyType == typeof(System.Nullable<int>))
                {
                    if (int.TryParse(text3, out var result))
                    {
                        propertyInfo.SetValue(obj, result, null);
                    }
                    continue;
                }
                if (propertyInfo.PropertyType == typeof(long)
                    || propertyInfo.PropertyType == typeof(System.Nullable<long>))
                {
                    if (long.TryParse(text3, out var result2))
                    {
                        propertyInfo.SetValue(obj, result2, null);
                    }
                    continue;
                }
                if (propertyInfo.PropertyType == typeof(decimal)
                    || propertyInfo.PropertyType == typeof(System.Nullable<decimal>))
                {
                    if (decimal.TryParse(text3, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var result3))
                    {
                        propertyInfo.SetValue(obj, result3, null);
                    }
                    continue;
                }
                if (propertyInfo.PropertyType == typeof(bool)
                    || propertyInfo.PropertyType == typeof(System.Nullable<bool>))
                {
                    if (bool.TryParse(text3, out var boolValue))
                    {
                        propertyInfo.SetValue(obj, boolValue, null);
                    }
                    continue;
                }
                if (propertyInfo.PropertyType == typeof(System.DateTime)
                    || propertyInfo.PropertyType == typeof(System.Nullable<System.DateTime>))
                {
                    if (System.DateTime.TryParse(text3, out var dateValue))
                    {
                        propertyInfo.SetValue(obj, dateValue, null);
                    }
                    continue;
                }
                System.Guid result4;
                if ((propertyInfo.PropertyType == typeof(System.Guid)
                    || propertyInfo.PropertyType == typeof(System.Nullable<System.Guid>))
                    && GuidParser2.TryParseGuid(text3, out result4))
                {
                    propertyInfo.SetValue(obj, result4, null);
                }
            }
            catch
            {
            }
        }
        return obj;
    }

    internal static string ExtractTemplateBlock(string text, string name)
    {
        var stringBuilder = new System.Text.StringBuilder();
        try
        {
            int start = text.IndexOf(StringDecoder2.GetString(1580700880) + name + StringDecoder2.GetString(1579551983), System.StringComparison.Ordinal);
            if (start >= 0)
            {
                int num = 0;
                for (int i = start + name.Length + 3; i < text.Length; i++)
                {
                    if (num == 0 && stringBuilder.Length == 0 && char.IsWhiteSpace(text[i]))
                    {
                        continue;
                    }
                    if (text[i] == '{')
                    {
                        num++;
                    }
                    if (text[i] == '}')
                    {
                        num--;
                    }
                    stringBuilder.Append(text[i]);
                    if (num <= 0)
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

    internal static System.Collections.Generic.List<string> ExtractTemplateList(string text, string name)
    {
        var list = new System.Collections.Generic.List<string>();
        try
        {
            int start = text.IndexOf(StringDecoder2.GetString(1580700880) + name + StringDecoder2.GetString(1579551969), System.StringComparison.Ordinal);
            if (start >= 0)
            {
                int num = 0;
                int num2 = 0;
                var stringBuilder = new System.Text.StringBuilder();
                for (int i = start + name.Length + 3; i < text.Length; i++)
                {
                    if (text[i] == '[')
                    {
                        num++;
                    }
                    if (text[i] == ']')
                    {
                        num--;
                    }
                    if (text[i] == '{')
                    {
                        num2++;
                    }
                    if (text[i] == '}')
                    {
                        num2--;
                    }
                    if (num2 > 0)
                    {
                        stringBuilder.Append(text[i]);
                    }
                    if (num2 <= 0 && stringBuilder.Length > 0)
                    {
                        stringBuilder.Append(text[i]);
                        list.Add(stringBuilder.ToString());
                        stringBuilder = new System.Text.StringBuilder();
                    }
                    if (num <= 0)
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

    private static string ToJsonName(string name)
    {
        if (name == StringDecoder2.GetString(1579551995))
        {
            return StringDecoder2.GetString(1579551877);
        }
        return string.Concat(char.ToLowerInvariant(name[0]).ToString(), name.Substring(1));
    }
}
