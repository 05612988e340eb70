/*
 * Enumerable collection of resource infos that can be read by count, by integer index or by name.
 */
using System.Collections;
using System.Collections.Generic;

#pragma warning disable CS1591 // ignore missing XML comments
internal interface IItemCollection2 : IEnumerable<IResourceInfo2>, IEnumerable
{
    int GetCount();

    new IResourceInfo2 this[int index] { get; }


    IResourceInfo2 FindItem(string name);
}
#pragma warning restore CS1591
