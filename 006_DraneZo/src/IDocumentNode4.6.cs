/// <summary>
/// Contract for a PDF document node that reaches its root dictionary, page tree, resources,
/// bookmarks, article threads, outline, links, form fields and renderer. Page settings,
/// annotations, metadata, security handler and parent document each come as a getter and setter
/// pair. Security can also be applied from either a handler or raw bytes, each with a flag. The
/// node can be optimized, exported to a string target with a related object, tagged with an object,
/// and queried for named destinations with a flag.
/// </summary>
internal interface IDocumentNode4 : IListNode, IPdfObject, INodeInfo
{
    IDictionaryNode GetRootDictionary();
    INamedValue GetPageSettings();
    void SetPageSettings(INamedValue p0);
    ICssRuleList2 GetContentBox();
    AnnotationList GetAnnotations();
    void SetAnnotations(AnnotationList p0);
    IDictionaryNode GetResources3();
    IObjectList GetFormFields();
    IPdfObject GetParentDocument();
    void SetParentDocument(IPdfObject p0);
    IDictionaryNode GetBookmarks();
    IAttributeMap GetLinks();
    IPdfMap GetOutline();
    IDictionaryNode GetArticleThreads();
    IListNode GetRenderer();
    ICompositeList GetMetadata5();
    void SetMetadata(ICompositeList p0);
    SecurityHandler GetSecurity();
    void SetSecurity(SecurityHandler p0);
    VersionInfo GetVersionInfo();
    IDictionaryNode GetPageTree();
    void ApplySecurity(SecurityHandler p0, bool p1);
    void ApplySecurity(byte[] p0, bool p1);
    object GetTag();
    void Optimize();
    void ExportTo(string p0, IPdfObject p1);
    IAttributeMap GetNamedDestinations(bool p0);
}
