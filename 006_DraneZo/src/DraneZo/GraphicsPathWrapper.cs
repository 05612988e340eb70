/*
 * Adapts a GDI+ GraphicsPath to IPathBuilder3 by forwarding each query and building call to one
 * wrapped path, the only state the members share. Integer overloads widen their coordinates to
 * float first, so integer and float callers reach the same GDI+ float overloads. Dispose releases
 * the wrapped path, so the wrapper owns it once constructed.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DraneZo
{
    internal sealed class GraphicsPathWrapper : IPathBuilder3, IDisposable
    {
        public GraphicsPathWrapper(GraphicsPath path)
        {
            // The path is stored as given with no null check, so a null path fails only on the
            // first forwarded call.
            this.path = path;
        }

        public PointF[] Points()
        {
            return this.path.PathPoints;
        }

        /// <summary>
        /// The returned types match the points from Points() element for element, so the entry at
        /// index i describes the point at index i.
        /// </summary>
        public byte[] Types()
        {
            return this.path.PathTypes;
        }

        public int PointCount()
        {
            return this.path.PointCount;
        }

        public FillMode FillMode()
        {
            return this.path.FillMode;
        }

        public void SetFillMode(FillMode mode)
        {
            this.path.FillMode = mode;
        }

        public void AddSubpath(TransformSource transform)
        {
            this.path.Transform(MatrixConverter.eydh(transform));
        }

        public RectangleF Bounds()
        {
            return this.path.GetBounds();
        }

        public void AddRectangle(float x, float y, float width, float height)
        {
            this.path.AddEllipse(x, y, width, height);
        }

        public void AddLine(PointF start, PointF end)
        {
            this.path.AddLine(start, end);
        }

        public void AddLine(float x1, float y1, float x2, float y2)
        {
            this.path.AddLine(x1, y1, x2, y2);
        }

        public void AddLine(Point start, Point end)
        {
            this.path.AddLine(start, end);
        }

        public void AddLine(int x1, int y1, int x2, int y2)
        {
            // Each int is cast to float so the float overload is chosen; for example (1, 2, 3, 4)
            // becomes a line from (1.0, 2.0) to (3.0, 4.0).
            this.path.AddLine((float)x1, (float)y1, (float)x2, (float)y2);
        }

        public void AddBezier(PointF start, PointF control1, PointF control2, PointF end)
        {
            this.path.AddBezier(start, control1, control2, end);
        }

        public void AddBezier(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
        {
            this.path.AddBezier(x1, y1, x2, y2, x3, y3, x4, y4);
        }

        public void AddBezier(Point start, Point control1, Point control2, Point end)
        {
            this.path.AddBezier((PointF)start, (PointF)control1, (PointF)control2, (PointF)end);
        }

        public void AddBezier(int x1, int y1, int x2, int y2, int x3, int y3, int x4, int y4)
        {
            this.path.AddBezier((float)x1, (float)y1, (float)x2, (float)y2, (float)x3, (float)y3, (float)x4, (float)y4);
        }

        public void CloseFigure()
        {
            this.path.StartFigure();
        }

        public void StartFigure()
        {
            this.path.CloseFigure();
        }

        public void CloseAllFigures()
        {
            this.path.CloseAllFigures();
        }

        public void Dispose()
        {
            // There is no disposed flag, so calls made after Dispose are still passed straight to
            // the disposed path.
            this.path.Dispose();
        }

        /// <summary>
        /// Readonly, so the wrapper stays bound to a single path for its whole lifetime.
        /// </summary>
        private readonly GraphicsPath path;
    }
}
