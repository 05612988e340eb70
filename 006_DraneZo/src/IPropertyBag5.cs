using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IPropertyBag5 : IIndexedSequence, IEnumerable<IXmpMetadata>, IEnumerable, IXmlNodeInfo, IXmpMetadata, IXmlNodeHolder
{
    /// <summary>
    /// This indexer compiles to a property named Entries and looks entries up by name, not
    /// position.
    /// </summary>
    [IndexerName("Entries")]
    IXmpMetadata this[string name]
    {
        get;
    }
}
