/// <summary>
/// A dictionary-like node that enumerates string-keyed IPdfNode pairs and adds getters for a name,
/// an owner, names, labels and several other typed collections.
/// </summary>
internal interface IAttributeNode : IMutableDictionary, IPdfNode, IDocumentNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfNode>>, System.Collections.IEnumerable {
    IStringValue GetName();
    wp GetAttributes4();
    IVectorMetrics GetNames();
    rzm GetValues2();
    ltv GetProperties();
    lih GetOwner2();
    IVectorMetrics GetLabels();
    IActivatable GetTypes();
}
