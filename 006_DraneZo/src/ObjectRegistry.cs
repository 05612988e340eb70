using System;
using System.Collections.Generic;

internal sealed class ObjectRegistry
{
    private Dictionary<string, object> _cacheDictionary = new Dictionary<string, object>();
    
    internal ObjectRegistry(DrawingElement resources) { }

    /// <summary>
    /// Cache item using its name as the dictionary key
    /// </summary>
    /// <param name="item">Item to cache.</param>
    internal void Register(ReportItem item)
    {
        // The count is read before insertion, so unnamed items get suffixes 0, 1, 2 and so on in
        // insertion order. A suffixed key can still clash with an existing name and replace that
        // entry.
        int i = _cacheDictionary.Count;
        // Named items overwrite any earlier item registered under the same name.
        if (!String.IsNullOrEmpty(item.GetName4()))
            _cacheDictionary[item.GetName4()] = item;
        else
            _cacheDictionary[StringDecoder2.GetString(1579561011) + i.ToString()] = item;
    }

    /// <summary>
    /// Cache text box using its name as the dictionary key
    /// </summary>
    /// <param name="picture">Text box to cache.</param>
    internal void Register(TextBoxShape picture)
    {
        // Same rule as for report items; both kinds share one dictionary and one counter.
        int i = _cacheDictionary.Count;
        if (!String.IsNullOrEmpty(picture.GetName4()))
            _cacheDictionary[picture.GetName4()] = picture;
        else
            _cacheDictionary[StringDecoder2.GetString(1579561011) + i.ToString()] = picture;
    }
}
