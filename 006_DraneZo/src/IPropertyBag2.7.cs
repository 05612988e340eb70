/*
 * String-keyed PdfObject collection that also acts as a color space collection. It exposes a text
 * run, a parent, first and last entries, a value, a key and a descriptor. It can also return
 * normalized or copied bags of its own type.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IPropertyBag2 : IColorSpaceCollection, IDocumentCollection, PdfObject, IObjectNode, IEnumerable<KeyValuePair<string, PdfObject>>, IEnumerable
{
    ITextRun GetRun();
    IColorSpaceCollection GetParent();
    IPropertyBag2 Normalize();
    IPropertyBag2 Copy();
    PdfObject GetValue();
    IDocumentCollection GetFirstEntry();
    IDocumentCollection GetLastEntry();
    IBrushList GetKey();
    INumericValue GetDescriptor();
}
