/*
 * Canvas that applies, multiplies, resets or inverts System.Drawing Matrix transforms, one at a
 * time or as arrays with a size and rectangle. It draws labels, grids, filled rectangles, borders
 * from four drq values, lines, and rectangles named by a string or an XmlDocument.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;

internal interface IMatrixCanvas
{
    void ApplyMatrix(Matrix p0, SizeF p1, RectangleF p2);
    void ApplyMatrices(Matrix[] p0, SizeF p1, RectangleF p2);
    void ResetMatrix();
    void MultiplyMatrices(Matrix[] p0);
    void MultiplyMatrix(Matrix p0);
    void Invert();
    void DrawLabel(string p0, string p1, int p2, string p3, int p4, Color p5);
    void DrawGrid(int p0, int p1, int p2, int p3, int[][] p4, string p5);
    void FillRect(Rectangle p0);
    void FillRectWithBrush(Rectangle p0, Brush p1);
    void DrawBorder(Rectangle p0, drq p1, drq p2, drq p3, drq p4);
    void DrawLine(Point p0, Point p1, int p2, Color p3, ncw p4);
    void DrawNamedRect(string p0, Rectangle p1);
    void DrawXmlRect(XmlDocument p0, Rectangle p1);
}
