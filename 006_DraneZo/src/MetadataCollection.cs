using System.Collections.Generic;

/// <summary>
/// Holds properties keyed by address and a list of named items.
/// </summary>
internal class MetadataCollection
{
    /// <summary>
    /// Stores the properties.
    /// </summary>
    protected Dictionary<EndpointAddress, string> propertyMap;

    /// <summary>
    /// Stores the items.
    /// </summary>
    protected List<INamedItem> items;

    /// <summary>
    /// Copies the properties and items into the specified collection.
    /// </summary>
    /// <param name="target">The target collection.</param>
    /// <returns>The target collection.</returns>
    public virtual object CopyInto(MetadataCollection target)
    {
        // New dictionary and list objects are made, but the entries are shared with the source;
        // null sources leave the target's fields untouched.
        if (this.propertyMap != null)
        {
            target.propertyMap = new Dictionary<EndpointAddress, string>((IDictionary<EndpointAddress, string>)this.propertyMap);
        }

        if (this.items != null)
        {
            target.items = new List<INamedItem>((IEnumerable<INamedItem>)this.items);
        }

        return target;
    }

    /// <summary>
    /// Adds a property.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="value">The value.</param>
    public void AddProperty(EndpointAddress key, string value)
    {
        if (this.propertyMap == null)
        {
            this.propertyMap = new Dictionary<EndpointAddress, string>();
        }

        // Dictionary.Add throws on a duplicate key.
        this.propertyMap.Add(key, value);
    }

    /// <summary>
    /// Adds several properties.
    /// </summary>
    /// <param name="properties">The properties.</param>
    public void AddProperties(Dictionary<EndpointAddress, string> properties)
    {
        if (properties == null || properties.Count == 0)
        {
            return;
        }

        foreach (var pair in properties)
        {
            this.AddProperty(pair.Key, pair.Value);
        }
    }

    /// <summary>
    /// Gets a property.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <returns>The value, or null when there are no properties.</returns>
    public string GetProperty(EndpointAddress key)
    {
        if (this.propertyMap == null)
        {
            return null;
        }

        // When properties exist, a missing key throws KeyNotFoundException instead of returning
        // null.
        return this.propertyMap[key];
    }

    /// <summary>
    /// Gets all properties.
    /// </summary>
    public Dictionary<EndpointAddress, string> GetProperties()
    {
        // An empty fallback is not stored, so additions to it are lost; the stored dictionary is
        // returned live.
        if (this.propertyMap == null)
        {
            return new Dictionary<EndpointAddress, string>();
        }

        return this.propertyMap;
    }

    private void EnsureItems()
    {
        if (this.items == null)
        {
            this.items = new List<INamedItem>();
        }
    }

    /// <summary>
    /// Adds an item.
    /// </summary>
    /// <param name="item">The item.</param>
    public void AddItem(INamedItem item)
    {
        this.EnsureItems();
        this.items.Add(item);
    }

    /// <summary>
    /// Adds several items.
    /// </summary>
    /// <param name="newItems">The items.</param>
    public void AddItems(List<INamedItem> newItems)
    {
        this.EnsureItems();
        // Throws if newItems is null.
        foreach (var item in newItems)
        {
            this.items.Add(item);
        }
    }

    /// <summary>
    /// Gets all items.
    /// </summary>
    public List<INamedItem> GetItems()
    {
        if (this.items == null)
        {
            return new List<INamedItem>();
        }

        // Returns the live list; changes made by callers affect this collection.
        return this.items;
    }

    /// <summary>
    /// Gets a value indicating whether there are any items.
    /// </summary>
    public bool HasItems2()
    {
        if (this.items == null)
        {
            return false;
        }

        return this.items.Count > 0;
    }
}
