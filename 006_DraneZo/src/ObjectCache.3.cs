/*
 * Stores one value per text style property. A later Set or indexer write replaces the earlier
 * value, and a key that is not present reads as null.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class ObjectCache
{
    private Dictionary<TextStyleProperty, object> _items = new();
    public void Set(TextStyleProperty a, object b) => _items[a] = b;
    public bool Contains(TextStyleProperty key) => _items.ContainsKey(key);

    public object this[TextStyleProperty key]
    {
        get
        {
            // Missing keys give null instead of throwing, so a stored null and an absent key read
            // the same; use Contains to tell them apart.
            if (!_items.TryGetValue(key, out var v))
                return null;
            return v;
        }
        set => _items[key] = value;
    }

    public object Get(TextStyleProperty a) => this[a];
    public int GetCount() => _items.Count;

    public void Remove(TextStyleProperty key)
    {
        if (!Contains(key)) return;
        _items.Remove(key);
    }

    public override string ToString()
    {
        var result = new StringBuilder();
        foreach (var kv in _items)
            result
                .Append(kv.Key.ToString())
                .Append('=')
                .Append(kv.Value?.ToString())
                .Append(' ');
        // Each pair is written as key=value followed by a space, and TrimEnd removes the last
        // space. An empty cache gives an empty string.
        return result.ToString().TrimEnd(' ');
    }

    internal void Release()
    {
        // Once _items is null, every other member throws NullReferenceException. Calling Release
        // again still works because of the null-conditional Clear.
        _items?.Clear();
        _items = null;
    }
}
