/*
 * Indexed set of GDI+ graphics paths. Each path has an outline, bounds, points, point types, a
 * transform and a closed flag, read or changed by index. Point type and point value readers take a
 * start position and a caller-supplied buffer. Other members work across all paths, giving
 * combined paths, total and clip bounds, a segment count, a path found at a location, and bounds
 * measured with vfk options.
 */
using System.Drawing.Drawing2D;
using System.Drawing;
namespace DraneZo
{
    internal interface IPathCollection
    {
        GraphicsPath GetPath(int index);
        GraphicsPath GetOutline(int index);
        RectangleF GetBounds(int index);
        IFormatSpec GetMatrixSet();
        int GetPointCount(int index);
        int[] GetPointTypes(int index, int start, int[] buffer);
        PointF GetPoint(int index);
        float[] GetPointValues(int index, int start, float[] buffer);
        Matrix GetTransform(int index);
        GraphicsPath GetFlattenedPath(int index);
        RectangleF GetTotalBounds();
        void SetPoint(int index, PointF point);
        void SetTransform(int index, Matrix transform);
        void SetClosed(int index, bool closed);
        bool IsClosed(int index);
        int GetSegmentCount();
        GraphicsPath GetCombinedPath();
        /// <summary>
        /// Takes an x, y location and returns a GraphicsPath for it.
        /// </summary>
        GraphicsPath GetPathAt(float x, float y);
        RectangleF GetClipBounds();
        RectangleF MeasureBounds(vfk options);
    }
}
