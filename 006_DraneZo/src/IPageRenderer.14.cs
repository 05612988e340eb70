/*
 * Page-level PDF object that is also a composite stream. Getters return its margins, padding,
 * height, width, offset, text state, clip path, color space, hidden flag, stroke, fill and line
 * styles, annotations, resolution, images and border. It renders to Bitmaps a page of a Document,
 * an indexed image from a stream, or a thumbnail.
 */
using System.Drawing;
using System.IO;
using DraneZo;

internal interface IPageRenderer
    :ICompositeStream,
    PdfObject
{
    INumericValue GetMargins();
    INumericValue GetPadding();
    IImageDecoder GetFontInfo();
    INumericValue GetHeight();
    ttt GetTextState();
    IFlagHolder3 GetColorSpace();
    PdfObject GetParent();
    IItemList GetStrokeStyle();
    IItemList GetFillStyle();
    IFlagHolder3 GetHidden();
    IItemList GetLineStyle();
    IContainerNode GetAnnotations();
    INumericValue GetWidth();
    ttt GetClipPath();
    INumericValue GetOffset();
    IMutableText GetResolution();
    IAttributeMap4 GetPageImage();
    IAttributeMap4 GetThumbnail();
    Bitmap RenderPage(Document document, int pageNumber, bool flag);
    Bitmap RenderImage(int index, Stream stream);
    bool IsVisible();
    lqf GetBorderStyle();
    bool IsEmpty();
    PdfObject GetSibling();
    Bitmap RenderThumbnail();
    bool HasResource(string name);
}
