/// <summary>
/// Attribute map that is also a DOM node and enumerates its entries as string-keyed IDomNode pairs,
/// with getters for a namespace and a schema and a stored value that can be read or set.
/// </summary>
internal interface IAttributeMap2 : IPropertyDictionary, IDomNode, IPropertyNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDomNode>>, System.Collections.IEnumerable
{
    IStorage GetNamespace2();
    IShapeNode GetSchema();
    IStorage GetValue();
    void SetValue(IStorage value);
}
