/*
 * Declares a rectangle that is also an enumerable list of PdfObject items, with double-valued
 * get/set pairs for X, Y, width and height.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IRectangle : IItemList, PdfObject, IEnumerable<PdfObject>, IEnumerable, IDocumentNode3
{
    double GetX();
    void SetX(double x);
    double GetY();
    void SetY(double y);
    double GetWidth();
    void SetWidth(double width);
    double GetHeight();
    void SetHeight(double height);
}
