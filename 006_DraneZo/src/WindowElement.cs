/// <summary>
/// Window DOM object that serves itself as its document view and resolves an element's style
/// declaration through Accessors.GetState, optionally for a file path.
/// </summary>
[Scriptable] [DomObject] [Tag("Window")]
internal sealed class WindowElement : BrowserWindow2, BrowserWindow, IDocumentHost
{
    IDocumentView IDocumentHost.Document3 { get { return this; } }
    public ICssStyleDeclaration Resolve(Element6 documentNode) { return Accessors.GetState(documentNode).Resolve(); }
    public ICssStyleDeclaration Resolve(Element6 documentNode, string filePath) { IResourceHandle handle = Accessors.GetState(documentNode); return handle.Resolve(filePath); }
}
