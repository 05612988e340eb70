/*
 * Node list of XMP properties that can be enumerated and indexed by string name.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IStyleCollection2 : INodeList, IEnumerable<IXmpProperties>, IEnumerable, IXmlSettings, IXmpProperties, IXmlNodeCursor
{
    IXmpProperties this[string name] { get; }
}
