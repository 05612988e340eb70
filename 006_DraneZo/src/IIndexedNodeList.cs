using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IIndexedNodeList : IItemCollection2, IEnumerable<IXmpProperty>, IEnumerable, IMetadataAccessor, IXmpProperty, INodeBase
{
    /// <summary>
    /// IndexerName changes the indexer's metadata name as seen from other languages.
    /// </summary>
    [IndexerName("hjwg")]
    IXmpProperty this[string name] { get; }
}
