using System.Collections;
using System.Text;

/// <summary>
/// Writes lists and maps as JSON-like text; keys are quoted but scalar values are written with
/// ToString and are not quoted or escaped.
/// </summary>
internal sealed class SerializationHelper2
{
    public static string SerializeList(IList list)
    {
        StringBuilder sb = new StringBuilder();
        // A null list yields the text "null" rather than "[]", so callers can tell null from
        // empty.
        if (list != null)
        {
            sb.Append("[");
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(",");
                }
                // Nested lists and dictionaries recurse, so a list that contains itself never
                // terminates.
                object item = list[i];
                if (item == null)
                {
                    sb.Append("null");
                }
                else if (item is IDictionary)
                {
                    sb.Append(SerializeDictionary((IDictionary)item));
                }
                else if (item is IList)
                {
                    sb.Append(SerializeList((IList)item));
                }
                else
                {
                    sb.Append(item.ToString());
                }
            }
            sb.Append("]");
        }
        else
        {
            sb.Insert(0, "null");
        }
        return sb.ToString();
    }
    public static string SerializeDictionary(IDictionary dictionary)
    {
        StringBuilder sb = new StringBuilder();
        if (dictionary != null)
        {
            sb.Append("{");
            int count = 0;
            // Output order follows the dictionary's enumeration order; commas are written only
            // between entries, never before the first or after the last.
            foreach (DictionaryEntry de in dictionary)
            {
                if (count > 0)
                {
                    sb.Append(",");
                }
                if (de.Value is IDictionary)
                {
                    // Keys go through ToString inside quotes, so a quote in a key is written as
                    // is.
                    sb.AppendFormat("\"{0}\":{1}", de.Key.ToString(), SerializeDictionary((IDictionary)de.Value));
                }
                else if (de.Value is IList)
                {
                    sb.AppendFormat("\"{0}\":{1}", de.Key.ToString(), SerializeList((IList)de.Value));
                }
                else
                {
                    sb.AppendFormat("\"{0}\":{1}", de.Key.ToString(), de.Value != null ? de.Value.ToString() : "null");
                }
                count++;
            }
            sb.Append("}");
        }
        else
        {
            sb.Insert(0, "null");
        }
        return sb.ToString();
    }
}
