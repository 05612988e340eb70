/// <summary>
/// A PDF object list, enumerable as IPdfObject, that also exposes its PageDictionary and an aqk
/// iterator.
/// </summary>
internal interface IElementCollection3 : IObjectList, IPdfObject, System.Collections.Generic.IEnumerable<IPdfObject>, System.Collections.IEnumerable, INodeInfo {
    PageDictionary GetElements();
    aqk GetElementIterator();
}
