/// <summary>
/// Page contract exposing page properties such as size, margin, resources, contents, annotations,
/// links, fonts and images, and rendering pages to a Bitmap. RenderBitmap takes the document, a
/// page number and a transparency flag, while RenderStream takes a page number and an output stream
/// yet still returns a Bitmap. RenderThumbnail needs no arguments.
/// </summary>
internal interface IPageRenderer2 : IPairProvider, PdfObject {
  INumericValue GetPageRoot();
  INumericValue GetPageSize();
  IBitmapData GetPageStyle();
  INumericValue GetPageMargin();
  ILabelledValue GetPageResources();
  IBoolFlag GetPageContents();
  PdfObject GetPageParent();
  IBrushList GetPageAnnotations();
  IBrushList GetPageLinks();
  IBoolFlag GetPageFonts();
  IBrushList GetPageImages();
  blq GetPageDictionary();
  INumericValue GetPageHeader();
  ILabelledValue GetPageFooter();
  INumericValue GetPageNotes();
  ITextRun GetPageSource();
  IDocumentCollection GetPageCollection();
  IDocumentCollection GetPageSet();
  System.Drawing.Bitmap RenderBitmap(DraneZo.Document document, int pageNumber, bool transparent);
  System.Drawing.Bitmap RenderStream(int pageNumber, System.IO.Stream output);
  bool IsRendered();
  IGradientBase GetOutput();
  bool IsClipped();
  PdfObject GetParentPage();
  System.Drawing.Bitmap RenderThumbnail();
  bool HasResource(string name);
}
