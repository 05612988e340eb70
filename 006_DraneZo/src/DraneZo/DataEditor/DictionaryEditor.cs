using System;
using System.Collections.Generic;

namespace DraneZo.DataEditor;

/// <summary>
/// Reads and modifies PDF primitive dictionaries that are hidden from regular API wrappers.
/// </summary>
public class DictionaryEditor : IDictionary<string, ICosPdfPrimitive>
{
    /// <summary>
    /// Shared key sets built once by the static constructor; each instance copies one, so changing
    /// an instance set never touches these.
    /// </summary>
    private static readonly HashSet<string> pageProtectedKeys;
    private static readonly HashSet<string> documentProtectedKeys;
    private static readonly HashSet<string> resourcesProtectedKeys;
    private CosPdfDictionary dictionary;
    private readonly HashSet<string> protectedKeys;

    /// <summary>
    /// Initializes a dictionary editor for a page dictionary.
    /// </summary>
    public DictionaryEditor(Page page)
    {
        if (page == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581154670));
        }

        IElementNode element = page.hjxy as IElementNode;
        if (element == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581154659));
        }

        // A copy of the page set, so per-instance changes stay local to this editor.
        protectedKeys = new HashSet<string>(pageProtectedKeys);
        dictionary = new CosPdfDictionary(element.__na9da9eac0c02df734c1add76());
    }

    /// <summary>
    /// Initializes a dictionary editor for a document dictionary.
    /// </summary>
    public DictionaryEditor(Document document)
    {
        if (document == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581154674));
        }

        protectedKeys = new HashSet<string>(documentProtectedKeys);
        dictionary = new CosPdfDictionary(document.rawDocument.__n269fb76b3df4cc1da017bd42().__na9da9eac0c02df734c1add76());
    }

    /// <summary>
    /// Initializes a dictionary editor for a resources dictionary.
    /// </summary>
    public DictionaryEditor(Resources resources)
    {
        if (resources == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581154567));
        }

        // Unlike the other constructors, this one does not check what the resources object wraps
        // before building the dictionary.
        dictionary = new CosPdfDictionary(resources.hknx());
        protectedKeys = new HashSet<string>(resourcesProtectedKeys);
    }

    /// <summary>
    /// Page and document sets share one key, so it stays shielded in both editors.
    /// </summary>
    static DictionaryEditor()
    {
        pageProtectedKeys = new HashSet<string>
        {
            StringDecoder2.GetString(1580249440),
            StringDecoder2.GetString(1580231684),
            StringDecoder2.GetString(1580231945),
            StringDecoder2.GetString(1580206073),
            StringDecoder2.GetString(1580725613)
        };
        documentProtectedKeys = new HashSet<string>
        {
            StringDecoder2.GetString(1580205862),
            StringDecoder2.GetString(1580717382),
            StringDecoder2.GetString(1581236023),
            StringDecoder2.GetString(1580725613)
        };
        resourcesProtectedKeys = new HashSet<string>
        {
            StringDecoder2.GetString(1580727635),
            StringDecoder2.GetString(1580250535),
            StringDecoder2.GetString(1580231921),
            StringDecoder2.GetString(1580292658),
            StringDecoder2.GetString(1580231889),
            StringDecoder2.GetString(1581216303)
        };
    }

    /// <summary>
    /// Gets all dictionary keys, including protected keys.
    /// </summary>
    public ICollection<string> AllKeys => dictionary.AllKeys;

    /// <summary>
    /// Gets editable dictionary keys.
    /// </summary>
    public ICollection<string> Keys
    {
        // Builds a new list on every call, so the result is a snapshot and later edits to the
        // dictionary are not reflected in it.
        get
        {
            var array = new List<string>();
            ICollection<string> keys = dictionary.Keys;
            foreach (var item in keys)
            {
                if (!protectedKeys.Contains(item))
                {
                    array.Add(item);
                }
            }

            return array;
        }
    }

    /// <summary>
    /// Gets editable dictionary values.
    /// </summary>
    public ICollection<ICosPdfPrimitive> Values
    {
        // Values come out in the enumeration order of the underlying dictionary, with protected
        // entries skipped.
        get
        {
            var list = new List<ICosPdfPrimitive>();
            foreach (KeyValuePair<string, ICosPdfPrimitive> item in dictionary)
            {
                if (!protectedKeys.Contains(item.Key))
                {
                    list.Add(item.Value);
                }
            }

            return list;
        }
    }

    /// <summary>
    /// Gets the number of editable dictionary keys.
    /// </summary>
    public int Count => Keys.Count;

    /// <summary>
    /// Gets a value indicating whether the dictionary is read-only.
    /// </summary>
    public bool IsReadOnly => dictionary.IsReadOnly;

    /// <summary>
    /// Gets or sets a primitive dictionary item.
    /// </summary>
    public ICosPdfPrimitive this[string key]
    {
        get
        {
            // A protected key reads as absent, matching ContainsKey, which also reports false for
            // it.
            if (protectedKeys.Contains(key))
            {
                throw new KeyNotFoundException(StringDecoder2.GetString(1580437557));
            }

            return dictionary[key];
        }

        set
        {
            // The setter calls EnsureKeyEditable, so a protected key cannot be assigned.
            EnsureKeyEditable(key);
            dictionary[key] = value;
        }
    }

    /// <summary>
    /// Determines whether the dictionary contains a key.
    /// </summary>
    public bool ContainsKey(string key)
    {
        // Null or empty keys return false here instead of reaching the lookup.
        if (string.IsNullOrEmpty(key))
        {
            return false;
        }

        // Checks the filtered key list, so a protected key returns false even when present.
        return Keys.Contains(key);
    }

    /// <summary>
    /// Removes a dictionary item by key.
    /// </summary>
    public bool Remove(string key)
    {
        // A protected key reads as absent, so it is not removed.
        if (protectedKeys.Contains(key))
        {
            return false;
        }

        return dictionary.Remove(key);
    }

    /// <summary>
    /// Tries to get a dictionary value by key.
    /// </summary>
    public bool TryGetValue(string key, out ICosPdfPrimitive value)
    {
        // A protected key reads as absent, matching the indexer.
        if (protectedKeys.Contains(key))
        {
            value = default(ICosPdfPrimitive);
            return false;
        }

        return dictionary.TryGetValue(key, out value);
    }

    /// <summary>
    /// Adds a dictionary value.
    /// </summary>
    public void Add(string key, ICosPdfPrimitive value)
    {
        // Must run before the add so a protected key is rejected without changing the dictionary.
        EnsureKeyEditable(key);
        dictionary.Add(key, value);
    }

    /// <summary>
    /// Adds a dictionary key/value pair.
    /// </summary>
    public void Add(KeyValuePair<string, ICosPdfPrimitive> item)
    {
        // Like the other overload, a protected key is rejected before the add.
        EnsureKeyEditable(item.Key);
        dictionary.Add(item.Key, item.Value);
    }

    /// <summary>
    /// Clears the dictionary.
    /// </summary>
    public void Clear()
    {
        // Clears editable entries only; protected keys stay.
        foreach (string key in Keys)
        {
            dictionary.Remove(key);
        }
    }

    /// <summary>
    /// Determines whether the dictionary contains a key/value pair.
    /// </summary>
    public bool Contains(KeyValuePair<string, ICosPdfPrimitive> item)
    {
        if (protectedKeys.Contains(item.Key))
        {
            return false;
        }

        return dictionary.Contains(item);
    }

    /// <summary>
    /// Copies editable dictionary items to an array.
    /// </summary>
    public void CopyTo(KeyValuePair<string, ICosPdfPrimitive>[] array, int arrayIndex)
    {
        int num;
        string key = default(string);
        if (array == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581154584));
        }

        // An index equal to the array length is accepted when there is nothing to copy.
        if (arrayIndex < 0 || arrayIndex > array.Length)
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581154605));
        }

        ICollection<string> keys = Keys;
        // Only editable entries count, e.g. 3 editable keys with arrayIndex 2 need an array of at
        // least 5.
        if (keys.Count > array.Length - arrayIndex)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581155870));
        }

        num = 0;
        using (IEnumerator<string> enumerator = keys.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                string current = enumerator.Current;
                key = current;
                // A key that vanished since the snapshot leaves its slot at default, but the index
                // still moves on, keeping later pairs in key order.
                if (dictionary.TryGetValue(key, out var value))
                {
                    array[arrayIndex + num] = new KeyValuePair<string, ICosPdfPrimitive>(key, value);
                }

                num++;
            }
        }
    }

    /// <summary>
    /// Removes a dictionary key/value pair.
    /// </summary>
    public bool Remove(KeyValuePair<string, ICosPdfPrimitive> item)
    {
        if (protectedKeys.Contains(item.Key))
        {
            return false;
        }

        return dictionary.Remove(item);
    }

    /// <summary>
    /// Gets an enumerator for editable dictionary items.
    /// </summary>
    public IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> GetEnumerator()
    {
        // Copies the editable pairs first, so changing the dictionary while enumerating does not
        // invalidate the enumerator.
        var list = new List<KeyValuePair<string, ICosPdfPrimitive>>();
        foreach (KeyValuePair<string, ICosPdfPrimitive> item in dictionary)
        {
            if (!protectedKeys.Contains(item.Key))
            {
                list.Add(item);
            }
        }

        return list.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    private void EnsureKeyEditable(string key)
    {
        if (protectedKeys.Contains(key))
        {
            throw new ArgumentException(StringDecoder2.GetString(1581154598));
        }
    }
}
