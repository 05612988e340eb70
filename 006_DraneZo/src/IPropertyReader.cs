/*
 * Async reader that fetches elements by node kind and typed values by name.
 */
using System.Collections.Generic;

internal interface IPropertyReader : IAsyncReader
{
    List<ElementRef> GetElements(List<NodeKindCode> kinds);
    TValue GetValue<TValue>(string name) where TValue : ydm;
}
