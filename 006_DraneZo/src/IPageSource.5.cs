/// <summary>
/// Page contract combining IPropertyLink and IStyleContext2. Size, scale, user unit and version
/// come back as numeric values, and structure comes back as node lists plus parent and page-tree
/// contexts. Content, resources, dictionaries, signature, lock and visibility checks sit beside
/// three ways to produce a Bitmap: from a document, with a stream, or as a thumbnail.
/// </summary>
internal interface IPageSource : IPropertyLink, IStyleContext2
{
    INumericValue GetHeight();

    INumericValue GetWidth();

    LayerRef GetMediaBox();

    INumericValue GetScale();

    IStringSource GetLabel();

    ISelectable GetResources();

    IStyleContext2 GetParent3();

    INodeList GetFirst();

    INodeList GetLast();

    ISelectable GetContents();

    INodeList GetChildren();

    IAnnotationCollection GetRotation();

    INumericValue GetUserUnit();

    IStringSource GetTagName();

    INumericValue GetVersion();

    IStringBuffer GetAction();

    PdfDictionary GetOutline();

    PdfDictionary GetInfo();

    System.Drawing.Bitmap RenderPage(DraneZo.Document document, int pageNumber, bool highQuality);

    System.Drawing.Bitmap RenderStream(int pageNumber, System.IO.Stream output);

    bool IsLocked3();

    IIndexHolder GetSignature();

    bool IsVisible();

    IStyleContext2 GetPageTree();

    System.Drawing.Bitmap RenderThumbnail();

    bool HasField(string name);
}
