/// <summary>
/// Renders lists and dictionaries as text by walking them recursively. FormatList and
/// FormatDictionary call each other whenever an element or value is itself an IDictionary or IList,
/// and any other value falls back to its ToString. Separators, null text and the entry template all
/// come from StringTable5 lookups, so nested data of either kind is rendered the same way.
/// </summary>
internal sealed class CollectionFormatter
{
    public static string FormatList(System.Collections.IList list)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        if (list != null)
        {
            builder.Append('[');
            // The lookup text at -844758424 goes before every item except the first. For example,
            // items 1, null and a nested list holding 2 give '[' + "1" + separator + null text +
            // separator + "[2]" + ']', and an empty list gives "[]".
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0)
                {
                    builder.Append(StringTable5.Lookup(-844758424));
                }
                object item = list[i];
                // IDictionary is tested before IList, so an object that implements both is
                // rendered as a dictionary.
                if (item == null)
                {
                    builder.Append(StringTable5.Lookup(-844753787));
                }
                else if (item is System.Collections.IDictionary)
                {
                    builder.Append(FormatDictionary((System.Collections.IDictionary)item));
                }
                else if (item is System.Collections.IList)
                {
                    builder.Append(FormatList((System.Collections.IList)item));
                }
                else
                {
                    builder.Append(item.ToString());
                }
            }
            builder.Append(']');
        }
        else
        {
            // A null list yields only the null text, the same lookup used for null items; the
            // builder is still empty here, so Insert at 0 acts as Append.
            builder.Insert(0, StringTable5.Lookup(-844753787));
        }
        return builder.ToString();
    }

    public static string FormatDictionary(System.Collections.IDictionary dictionary)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        if (dictionary != null)
        {
            builder.Append('{');
            // count only decides where separators go, because foreach over a dictionary gives no
            // index.
            int count = 0;
            foreach (System.Collections.DictionaryEntry entry in dictionary)
            {
                if (count > 0)
                {
                    builder.Append(StringTable5.Lookup(-844758424));
                }
                // Every entry fills the template at -844753782 with the key text and the value
                // text; the three branches differ only in how the value is rendered.
                if (entry.Value is System.Collections.IDictionary)
                {
                    builder.AppendFormat(StringTable5.Lookup(-844753782), (object)entry.Key.ToString(), (object)FormatDictionary((System.Collections.IDictionary)entry.Value));
                }
                else if (entry.Value is System.Collections.IList)
                {
                    builder.AppendFormat(StringTable5.Lookup(-844753782), (object)entry.Key.ToString(), (object)FormatList((System.Collections.IList)entry.Value));
                }
                else
                {
                    // A null value is shown as the same null text FormatList uses.
                    builder.AppendFormat(StringTable5.Lookup(-844753782), (object)entry.Key.ToString(), (object)(entry.Value == null ? StringTable5.Lookup(-844753787) : entry.Value.ToString()));
                }
                count++;
            }
            builder.Append('}');
        }
        else
        {
            builder.Insert(0, StringTable5.Lookup(-844753787));
        }
        return builder.ToString();
    }
}
