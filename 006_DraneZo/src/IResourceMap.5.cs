/*
 * Maps string names to ges resources with add, remove, get, try-get, count and value enumeration.
 * AddResource returns a ges, and the map also enumerates as key-value pairs.
 */
using System.Collections.Generic;

internal interface IResourceMap : IEnumerable<KeyValuePair<string, ges>>, System.Collections.IEnumerable
{
    ges AddResource(string name, ges resource);

    void RemoveResource(string name);

    ges GetResource(string name);

    bool TryGetResource(string name, out ges resource);

    int GetResourceCount();

    IEnumerable<ges> GetResourceValues();
}
