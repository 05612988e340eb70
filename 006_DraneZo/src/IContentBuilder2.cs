/// <summary>
/// Exposes a content node's text, paragraph, border, image, shadow and run formats, along with its
/// margins, padding, offset and cells. It also renders pages or images to GDI+ bitmaps and answers
/// visibility, emptiness and property checks.
/// </summary>
internal interface IContentBuilder2 : IBuilderBase, INode3
{
INumericValue3 GetTextFormat();
INumericValue3 GetParagraphFormat();
ILayoutSettingsProvider GetLayoutSettings();
INumericValue3 GetBorderFormat();
INamedValue GetImageFormat();
IToggle GetLinkFormat();
INode3 GetParent();
IChildList GetMargins();
IChildList GetPadding();
IToggle GetBookmark();
IChildList GetOffset();
IKeyedCollection GetNode();
INumericValue3 GetRunFormat();
INamedValue GetBulletFormat();
INumericValue3 GetShadowFormat();
FontHandle3 GetFontHandle();
INodeCollection GetLeftCell();
INodeCollection GetRightCell();
/// <summary>
/// RenderPage draws from a document object, while RenderImage reads its page data from a stream
/// instead.
/// </summary>
System.Drawing.Bitmap RenderPage(DraneZo.Document doc, int pageNumber, bool useImages);
System.Drawing.Bitmap RenderImage(int pageNumber, System.IO.Stream pdfStream);
bool IsVisible3();
IRangeSource GetState3();
bool IsEmpty();
INode3 GetContainer();
System.Drawing.Bitmap GetPreview();
bool HasProperty(string name);
} // END interface
