/*
 * Named map of stream objects, enumerable by string key, that also exposes first and last data
 * nodes and a numeric count.
 */
using System.Collections.Generic;

internal interface IDocumentCollection : INamedValueMap, IStreamObject, DocumentContext, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IStreamObject>>, System.Collections.IEnumerable
{
    INamedValue GetDocument();

    IDataNode GetFirst();

    IDataNode GetLast();

    INumericValue GetCount();
}
