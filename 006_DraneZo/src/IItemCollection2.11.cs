/*
 * A read-only enumerable collection of metadata sources, reached by count, by integer index or by
 * name.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IItemCollection2 : IEnumerable<IMetadataSource>, IEnumerable
{
    int GetCount();

    IMetadataSource this[int index]
    {
        get;
    }

    IMetadataSource GetItem(string name);
}
