/*
 * Element collection that is itself an lcg and enumerates lcg items, so a collection can stand
 * wherever a single item is expected; it adds lookup by string name and takes XML naming and node
 * handling from its other interfaces.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IElementCollection : IResourceList, IEnumerable<lcg>, IEnumerable, IXmlNameResolver, lcg, IXmlNodeHandler
{
    lcg this[string name] { get; }
}
