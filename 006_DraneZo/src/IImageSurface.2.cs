using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Document collection of string-keyed PdfObject entries that also exposes layout info, bitmap
/// data, a palette, an extent and a span flag.
/// </summary>
internal interface IImageSurface : IDocumentCollection, PdfObject, IObjectNode, IEnumerable<KeyValuePair<string, PdfObject>>, IEnumerable
{
    LayoutInfo GetLayoutInfo();
    IBitmapData GetBitmap();
    IChildContainer GetPalette();
    IFontMetrics GetExtent();
    IBoolFlag GetSpan();
}
