/// <summary>
/// Describes a document view: the page it shows, the active and focused views, the toolbar,
/// selection, zoom factor, commands and title, plus modified, read-only, busy and open states and a
/// visibility setter.
/// </summary>
internal interface IDocumentView : IDocumentNode
{
    IPageNode GetDocument();
    IParagraphState GetActiveView();
    void SetActiveView(IParagraphState view);
    INodeList3 GetToolbar();
    BorderStyle2 GetSelection();
    double GetZoomFactor();
    IRowSource GetView();
    INodeLayout GetCommands();
    IStringValue GetTitle();
    IParagraphState GetFocusedView();
    bool IsModified();
    void SetModified(bool modified);
    bool IsReadOnly();
    bool IsBusy();
    bool IsOpen();
    void SetVisible(bool visible);
}
