/*
 * Declares a collection enumerated as string-to-IDomElement pairs whose named items are read,
 * copied or replaced as an IPackageStore.
 */
using System.Collections.Generic;

internal interface INamedItemCollection : IStyleMap, IDomElement, IObjectNode, IEnumerable<KeyValuePair<string, IDomElement>>, System.Collections.IEnumerable
{
    IPackageStore GetNamedItems();

    IActivatable GetLookup();

    IPackageStore GetNamedItemsCopy();

    void SetNamedItems(IPackageStore p0);
}
