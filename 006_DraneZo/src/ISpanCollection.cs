/*
 * Span collection that enumerates as document objects, giving the first span as an ISerialNode and
 * all spans together.
 */
using System.Collections;
using System.Collections.Generic;

internal interface ISpanCollection : IItemList3, IDocumentObject, IEnumerable<IDocumentObject>, IEnumerable, INodeBase
{
    ISerialNode GetFirstSpan();
    dzo GetSpans();
}
