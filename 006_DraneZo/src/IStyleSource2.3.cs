/// <summary>
/// Enumerable named collection of string-keyed nodes that adds display, attributes, state, mode,
/// context, namespace, and IMeasurable2 views for items and entries.
/// </summary>
internal interface IStyleSource2 : INamedNodeCollection, IDocumentNode, INodeBase, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentNode>>, System.Collections.IEnumerable {
    INamedItem GetDisplay();
    rab GetAttributes3();
    IMeasurable2 GetItems();
    gmj GetState3();
    vqh GetMode();
    zsw GetContext2();
    IMeasurable2 GetEntries();
    IBooleanValue GetNamespace();
}
