/*
 * Numeric data series with a kind, X and Y arrays, row and column counts, and a Transform for a
 * single value or an array.
 */
using System.Drawing.Imaging;

interface IVectorData : IDataCursor, IDocumentObject, IDomNode
{
    rlz GetKind();
    double[] GetXValues();
    double[] GetYValues();
    int GetRowCount();
    int GetColumnCount();
    double[] Transform(double[] p0);
    double Transform(double p0);
}
