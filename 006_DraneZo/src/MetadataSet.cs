/*
 * Keeps a map of string properties keyed by ColonSeparatedName and a list of named items, each
 * created on first add; the getters return a fresh empty collection while nothing has been added,
 * and AddAll treats a null or empty map as no input.
 */
using System.Collections.Generic;

internal class MetadataSet
{
    protected Dictionary<ColonSeparatedName, string> properties;

    protected List<INamed> items;

    /// <summary>
    /// Copies are shallow: new containers hold the same keys and items, and when a collection here
    /// is null the target's field is left as it was.
    /// </summary>
    public virtual object Clone(MetadataSet A_0)
    {
        if (properties != null)
        {
            A_0.properties = new Dictionary<ColonSeparatedName, string>(properties);
        }
        if (items != null)
        {
            A_0.items = new List<INamed>(items);
        }
        return A_0;
    }

    public void Add(ColonSeparatedName k, string expression)
    {
        if (properties == null)
        {
            properties = new Dictionary<ColonSeparatedName, string>();
        }
        // Dictionary.Add throws on a duplicate key, so neither Add nor AddAll overwrites an
        // existing property.
        properties.Add(k, expression);
    }

    public void AddAll(Dictionary<ColonSeparatedName, string> vars)
    {
        foreach (KeyValuePair<ColonSeparatedName, string> item in (vars == null || vars.Count == 0) ? new Dictionary<ColonSeparatedName, string>() : vars)
        {
            Add(item.Key, item.Value);
        }
    }

    public string GetValue(ColonSeparatedName k)
    {
        if (properties != null)
        {
            // Once any property exists, an absent key throws KeyNotFoundException rather than
            // returning null.
            return properties[k];
        }
        return null;
    }

    public Dictionary<ColonSeparatedName, string> GetProperties()
    {
        if (properties != null)
        {
            // Returns the live map, so caller changes alter this set; the empty fallback is not
            // stored.
            return properties;
        }
        return new Dictionary<ColonSeparatedName, string>();
    }

    private void EnsureItems()
    {
        if (items == null)
        {
            items = new List<INamed>();
        }
    }

    public void AddItem(INamed f)
    {
        EnsureItems();
        items.Add(f);
    }

    public void AddItems(List<INamed> filters)
    {
        EnsureItems();
        foreach (INamed filter in filters)
        {
            items.Add(filter);
        }
    }

    public List<INamed> GetItems()
    {
        if (items == null)
        {
            return new List<INamed>();
        }
        return items;
    }

    public bool HasItems()
    {
        if (items != null)
        {
            return items.Count > 0;
        }
        return false;
    }
}
