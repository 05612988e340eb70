/// <summary>
/// Contract for a PDF page that exposes numeric width, height, count and scale values, page
/// settings, orientation, format, crop box and viewport. It also exposes form fields, field values,
/// bookmarks, layers, resources and additional actions. It reaches both a parent and an owner
/// document, and reports encryption, tagging, document info and whether a named field exists.
/// Rendering yields System.Drawing bitmaps, either for a document with an index and flag, into a
/// stream by index, or as a thumbnail.
/// </summary>
internal interface IPageDocument : IPageSource2, IPdfObject
{
    INumericValue GetPageCount();
    INumericValue GetPageWidth();
    IImageData GetPageFormat();
    INumericValue GetPageHeight();
    INamedValue GetPageSettings();
    IToggleable3 GetViewport();
    IPdfObject GetParentDocument();
    IObjectList GetFormFields();
    IObjectList GetFieldValues();
    IToggleable3 GetCropBox();
    IObjectList GetBookmarkTree();
    ICompositeList GetLayers();
    INumericValue GetWidthScale();
    INamedValue GetOrientation();
    INumericValue GetHeightScale();
    IBookmarkItem GetFirstBookmark();
    IDictionaryNode GetResourceTree();
    IDictionaryNode GetAdditionalActions();
    System.Drawing.Bitmap RenderPage(DraneZo.Document p0, int p1, bool p2);
    System.Drawing.Bitmap RenderToStream(int p0, System.IO.Stream p1);
    bool IsEncrypted();
    DocumentInfoData GetDocumentInfo();
    bool IsTagged();
    IPdfObject GetOwnerDocument();
    System.Drawing.Bitmap RenderThumbnail();
    bool HasField(string p0);
}
