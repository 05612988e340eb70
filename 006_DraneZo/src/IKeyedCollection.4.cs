/*
 * Node collection that enumerates as string-keyed INode3 pairs, and adds a head, a tail and a
 * settable current stream session.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IKeyedCollection : INodeCollection, INode3, IElementContext, IEnumerable<KeyValuePair<string, INode3>>, IEnumerable
{
    IStreamSession GetHead();
    IOutlineNode GetTail();
    IStreamSession GetCurrent();
    void SetCurrent(IStreamSession session);
}
