/*
 * Node contract that combines DOM-style navigation getters (children, siblings, parent, owner
 * document, root) with page-rendering calls that return a Bitmap. The navigation getters return
 * several different interface types rather than one node type, so callers must know each getter's
 * return type. RenderPageStream takes an output Stream and also returns a Bitmap.
 */
using System.Drawing;
using System.IO;

internal interface IDomNode : INodeBase, IPage
{
    INumericValue GetFirstChild();
    INumericValue GetLastChild();
    IBitmapBuffer GetNodeList();
    INumericValue GetPreviousSibling();
    ILabeledText GetDocument();
    IToggleable4 GetAttributes();
    IPage GetRootNode();
    IPageList GetChildNodes();
    IPageList GetLocalName();
    IToggleable4 GetClassList();
    IPageList GetPrefix();
    IDictionaryResource GetNodeType();
    INumericValue GetNextSibling();
    ILabeledText GetOwnerDocument();
    INumericValue GetParentNode();
    ITextFragment GetImplementation();
    IPdfDictionary GetBaseUri();
    IPdfDictionary GetDocumentUri();
    Bitmap RenderPageImage(DraneZo.Document document, int pageNumber, bool transparent);
    Bitmap RenderPageStream(int pageNumber, Stream output);
    bool HasChildNodes();
    IUserDataMap GetUserDataMap();
    bool IsConnected();
    IPage GetParentElement();
    Bitmap RenderThumbnail();
    bool HasFeature(string feature);
}
