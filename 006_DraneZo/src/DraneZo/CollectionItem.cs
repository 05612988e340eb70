/*
 * Holds the typed values of one collection item, each read from a dictionary entry and stored
 * under its key with an optional prefix. ReadEntries walks the keys and skips one. A nested
 * dictionary supplies a prefix and a value entry, and any other object counts as the value with an
 * empty prefix. AddValue picks the stored type from the content. Callers then fetch values through
 * the TryGet method that matches that type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraneZo;
namespace DraneZo;
public class CollectionItem
{
    /// <summary>
    /// Pairs a value with its prefix text. The internal parameterless constructor gives default
    /// data and an empty prefix.
    /// </summary>
    public class Value<T>
    {
        private readonly string prefix;

        private readonly T data;

        public string Prefix
        {
            get
            {
                return prefix;
            }
        }

        public T Data
        {
            get
            {
                return data;
            }
        }

        internal Value()
        {
            data = default(T);
            prefix = string.Empty;
        }

        internal Value(string prefix, T data)
        {
            this.data = data;
            this.prefix = prefix;
        }
    }

    private readonly INamedNodeCollection dictionary;

    /// <summary>
    /// Maps each entry name to a boxed Value&lt;T&gt;. The T recorded in AddValue decides which
    /// TryGet method can find the entry.
    /// </summary>
    private Dictionary<string, object> prefixed = new Dictionary<string, object>();

    /// <summary>
    /// Leaves the dictionary null and adds no entries, so IsEmpty is true.
    /// </summary>
    internal CollectionItem()
    {
    }

    internal CollectionItem(INamedNodeCollection primitive)
    {
        dictionary = primitive;
        ReadEntries();
    }

    private void ReadEntries()
    {
        foreach (string key in dictionary.Keys())
        {
            if (key == StringTable5.Lookup(-844737472))
            {
                continue;
            }
            if (dictionary[key].IsDictionary())
            {
                INamedNodeCollection subDictionary = dictionary[key].ToDictionary();
                string prefix = string.Empty;
                if (subDictionary.Contains(StringTable5.Lookup(-844735391)))
                {
                    prefix = subDictionary[StringTable5.Lookup(-844735391)].AsString().GetFont();
                }
                // A nested dictionary without the value entry adds nothing for that key, even if
                // it has a prefix.
                if (subDictionary.Contains(StringTable5.Lookup(-844728932)))
                {
                    AddValue(subDictionary[StringTable5.Lookup(-844728932)], key, prefix);
                }
            }
            else
            {
                AddValue(dictionary[key], key, string.Empty);
            }
        }
    }

    /// <summary>
    /// Entries that are neither numbers nor strings are ignored. Storage uses assignment, so a
    /// repeated name replaces the earlier value.
    /// </summary>
    private void AddValue(PdfObject entry, string name, string prefix)
    {
        if (entry.IsNumber())
        {
            double number = entry.AsNumber().ToDouble();
            // A number with a fractional part is kept as a double. For example, 2.5 gives 2.5 % 1
            // = 0.5, which is not zero, so Value<double> holds 2.5. The number 3.0 gives remainder
            // 0, so Value<int> holds 3.
            if (!PdfUtilities.AreDoublesEqual(0d, number % 1d))
            {
                prefixed[name] = new Value<double>(prefix, number);
                return;
            }
            prefixed[name] = new Value<int>(prefix, entry.AsNumber().ToInt());
            return;
        }
        if (entry.IsString())
        {
            ITextRange text = entry.AsString();
            DateTime date;
            // Strings are tried as dates first. Only text that fails DateTimeParser is stored as a
            // string.
            if (DateTimeParser.TryParse(text, out date))
            {
                prefixed[name] = new Value<DateTime>(prefix, date);
                return;
            }
            string value = text.GetFont();
            prefixed[name] = new Value<string>(prefix, value);
        }
    }

    public bool IsEmpty
    {
        get
        {
            return prefixed.Count == 0;
        }
    }

    public bool HasName(string name)
    {
        return prefixed.ContainsKey(name);
    }

    public ICollection<string> AllNames
    {
        get
        {
            return prefixed.Keys;
        }
    }

    /// <summary>
    /// Succeeds only when the stored value is a Value&lt;int&gt;, so a whole number cannot be read
    /// through TryGetDoubleValue. The out value is null whenever false is returned.
    /// </summary>
    public bool TryGetIntValue(string name, out Value<int> value)
    {
        value = null;
        if (!prefixed.TryGetValue(name, out var value2))
        {
            return false;
        }
        value = value2 as Value<int>;
        if (value != null)
        {
            return true;
        }
        return false;
    }

    public bool TryGetDoubleValue(string name, out Value<double> value)
    {
        value = null;
        if (!prefixed.TryGetValue(name, out var value2))
        {
            return false;
        }
        value = value2 as Value<double>;
        if (value != null)
        {
            return true;
        }
        return false;
    }

    public bool TryGetTextValue(string name, out Value<string> value)
    {
        value = null;
        if (!prefixed.TryGetValue(name, out var value2))
        {
            return false;
        }
        value = value2 as Value<string>;
        return value != null;
    }

    public bool TryGetDateTimeValue(string name, out Value<DateTime> value)
    {
        value = null;
        if (!prefixed.TryGetValue(name, out var value2))
        {
            return false;
        }
        value = value2 as Value<DateTime>;
        return value != null;
    }
}
