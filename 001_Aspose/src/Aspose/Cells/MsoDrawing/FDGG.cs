/*
 * Plain drawing-group counters read and written by Dgg: the maximum shape id and the shape and
 * drawing totals; Copy copies all three.
 */
namespace Aspose.Cells.MsoDrawing
{
    internal class FDGG
    {
        internal int MaxShapeID;
        //(count of shapes in drawing)
        internal int ShapesSaved;
        //(count of drawings)
        internal int TotalDrawingSaved;

        internal void Copy(FDGG source)
        {
            MaxShapeID = source.MaxShapeID;
            ShapesSaved = source.ShapesSaved;
            TotalDrawingSaved = source.TotalDrawingSaved;
        }
    }
}
