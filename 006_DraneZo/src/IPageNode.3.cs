/// <summary>
/// Describes a page node that is also a paragraph state, a PDF object and a document node. It gets
/// and sets scale, selection, parent, status and cursor, and reads settings, bounds, padding,
/// margin, anchor, layout, zoom, range and target. Load reads a ContentStream and LoadBytes a byte
/// array, each with a keepOpen flag, and GetAttributes takes a create flag.
/// </summary>
internal interface IPageNode : IParagraphState, IPdfObject, IDocumentNode
{
    BorderStyle2 GetPageSettings();
    ITextLabel GetScale();
    void SetScale(ITextLabel scale);
    IRowSource GetView();
    SelectionRange GetSelection();
    void SetSelection(SelectionRange selection);
    BorderStyle2 GetBounds();
    INodeList3 GetLayout();
    IPdfObject GetParent();
    void SetParent(IPdfObject parent);
    BorderStyle2 GetPadding();
    IAttributeMap GetZoom();
    IPageAttributes GetRange();
    BorderStyle2 GetMargin();
    IParagraphState GetOwner3();
    INamedNodeMap GetStatus();
    void SetStatus(INamedNodeMap status);
    ContentStream GetCursor();
    void SetCursor(ContentStream cursor);
    LinkTarget GetTarget();
    BorderStyle2 GetAnchor();
    void Load(ContentStream stream, bool keepOpen);
    void LoadBytes(byte[] data, bool keepOpen);
    object GetState();
    void Refresh();
    void Attach(string name, IPdfObject target);
    IAttributeMap GetAttributes(bool create);
}
