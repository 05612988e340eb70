/// <summary>
/// Read-only element view giving its owner, tag, attributes and children, plus markup fields such
/// as id, class and a nullable tab index.
/// </summary>
internal interface IElementInfo : INodeTree, aahm
{
    hor GetOwner();
    string GetTagName();
    PdfDictionary GetAttributes();
    ITextRun GetChildren();
    int? GetTabIndex();
    string GetId();
    string GetClassName();
    string GetStyle();
    string GetTitle();
    IDocumentNode4 GetDataset();
    string GetLang();
}
