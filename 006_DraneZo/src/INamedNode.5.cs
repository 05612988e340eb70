/// <summary>
/// A dictionary-like node with string-keyed IPdfNode entries, plus a name, qlp attributes and a
/// parent.
/// </summary>
internal interface INamedNode : IMutableDictionary, IPdfNode, IDocumentNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfNode>>, System.Collections.IEnumerable {
    IStringValue GetName();
    qlp GetAttributes3();
    IPdfNode GetParent5();
}
