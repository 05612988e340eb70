/// <summary>
/// Loads a CGM stream into a document. Input the reader does not see as a closed shape is rejected.
/// The geometry is split into sized items against the page size, the page range is applied,
/// document info is stamped with the current time, and the pages are saved.
/// </summary>
internal sealed class CgmImporter : PdfConversionHelper
{
  internal static void LoadCgm(System.IO.Stream stream, DraneZo.Document document, DraneZo.CgmLoadOptions options)
  {
    GeometryReader reader = new GeometryReader(stream);
    if (!reader.IsClosedShape())
      throw new DraneZo.PdfException(StringDecoder2.GetString(1581167360));
    System.Drawing.SizeF pageSize = options.PageSize;
    // An empty PageSize falls back to 2480 by 3508.
    System.Drawing.SizeF size = !pageSize.IsEmpty ? options.PageSize : new System.Drawing.SizeF(2480f, 3508f);
    SizedItem[] images = ((ILineBreaker) new LayoutProvider()).Split(reader, size);
    CgmImporter.ApplyPageRange(CgmImporter.CollectItems(images), (DraneZo.LoadOptions) options, (PageRangeOptions) null);
    PdfConversionHelper.ApplyDocumentInfo(document, StringDecoder2.GetString(1581167415), System.DateTime.Now);
    PdfConversionHelper.SaveDocumentPages(CgmImporter.CollectItems(images), document, (DraneZo.LoadOptions) options);
  }
}
