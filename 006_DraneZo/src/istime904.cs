/// <summary>
/// Declares several node and document contracts side by side. INodeSet is an attribute map, a
/// PdfObject and an enumerable of string-to-PdfObject pairs. Its navigation methods return
/// INodeTree2 for the start, end, parent, children, siblings, owner document and namespace, and it
/// can select a node by a selector string. IResolver3 resolves an oku request to an ian, and
/// INamedSource lists names and gives an IMarkupWriter. IAdjustable checks for emptiness and
/// offsets or scales along a ynj axis. RuleBase matches attributes against a document, and
/// IFormatApplier has eight Apply overloads, each taking a path or a resource stream provider.
/// </summary>
internal interface INodeSet : IAttributeMap4, PdfObject, IDocumentNode3, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
    INodeTree2 GetStartNode();
    INodeTree2 GetEndNode();
    INodeTree2 GetParentNode();
    INodeTree2 GetChildNodes();
    INodeTree2 GetNextSibling();
    INodeTree2 GetPreviousSibling();
    INodeTree2 GetFirstChild();
    INodeTree2 GetLastChild();
    INodeTree2 GetOwnerDocument();
    INodeTree2 GetNamespaceNode();
    void SelectNode(string selector);
}

internal interface IResolver3
{
    ian Resolve(oku request);
}

internal interface INamedSource
{
    string[] GetNames();
    IMarkupWriter GetValue();
}

internal interface IAdjustable
{
    bool IsEmpty();
    yxf Offset(ynj axis, double amount);
    yxf Scale(ynj axis, double factor);
}

internal abstract class RuleBase
{
    public abstract string GetDescription();

    public abstract bool Matches(IAttributeMap4 attributes, IPdfDocument2 document);
}

internal interface IFormatApplier
{
    whz Apply(owv owner, yfg target, string path);
    whz Apply(owv owner, yfg target, IResourceStreamProvider provider);
    whz Apply(owv owner, djp target, string path);
    whz Apply(owv owner, djp target, IResourceStreamProvider provider);
    whz Apply(owv owner, ylh target, string path);
    whz Apply(owv owner, ylh target, IResourceStreamProvider provider);
    whz Apply(owv owner, ekj target, string path);
    whz Apply(owv owner, ekj target, IResourceStreamProvider provider);
}
