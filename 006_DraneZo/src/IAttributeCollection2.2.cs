/*
 * Keyed DOM collection that enumerates name and node pairs. It adds navigation to neighbouring
 * collections, access to an underlying map of AttributeEntry values, and lookups by name, key or
 * index.
 */
using System.Collections.Generic;

interface IAttributeCollection2 : IDomCollection, IDomNode, IExtendedNode, IEnumerable<KeyValuePair<string, IDomNode>>, System.Collections.IEnumerable
{
    IDomCollection GetFirst();
    IDomCollection GetLast();
    IDomCollection GetNext();
    IDomCollection GetPrevious();
    IDomCollection GetParent();
    IDomCollection GetOwner();
    IDomList GetKind();
    IMap<string, AttributeEntry> GetDictionary();
    IRange2 GetByName(DrawFlag name);
    IRange2 GetByKey(IAnnotationSet key);
    IRange2 GetByIndex(TextOptions2 index);
    /// <summary>
    /// Try form of GetByName: it returns a bool and passes any match through the out parameter.
    /// </summary>
    bool TryGetByName(DrawFlag name, out IRange2 result);
    bool TryGetByKey(IAnnotationSet key, out IRange2 result);
}
