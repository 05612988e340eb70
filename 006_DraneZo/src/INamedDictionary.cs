/// <summary>
/// String-keyed dictionary of DOM nodes that also exposes its options, its values and a default
/// node.
/// </summary>
internal interface INamedDictionary : IPropertyDictionary, IDomNode, IPropertyNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDomNode>>, System.Collections.IEnumerable { ITextValue2 GetOptions(); vcb GetValues2(); IDomNode GetDefaultValue(); }
