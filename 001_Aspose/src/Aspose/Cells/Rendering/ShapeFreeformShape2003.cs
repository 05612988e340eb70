/*
 * Draws a 2003-format freeform shape from its stored geometry paths. DrawShapeGraph goes straight
 * to DrawShapeGraphNew, which saves the graphics state, turns on anti-aliasing, and gets one
 * GraphicsPathData per geometry path from GetPathsNew. It then fills and strokes each path
 * according to the shape's fill and line settings and that path's own showFill and showStroke
 * flags, draws the text, and restores the state. GetPathsNew scales each path's points from that
 * path's own Width by Height space into the original rectangle, turning move, line, curve and
 * close entries into figures. GetPaths does the same scaling but returns bare paths without the
 * flags.
 */
using System;
using Aspose.Cells;

using Aspose.Cells.Utility;
using Aspose.Cells.Rendering.Shapes;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// ShapeFreeformShape2003
    /// </summary>
    internal class ShapeFreeformShape2003:BaseShape
    {
        internal ShapeFreeformShape2003(Aspose.Cells.Rendering.AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// Builds the paths of the GeoPath collection scaled into the rectangle.
        /// </summary>
        /// <param name="rectangle">The rectangle.</param>
        private System.Drawing.Drawing2D.GraphicsPath[] GetPaths(RectangleF rectangle)
        {
            // Returns null when the shape has no GeoPath. A single GraphicsPath is created here
            // and added to for every geometry path, so each slot of the returned array holds that
            // same path, carrying the figures of all geometry paths rather than only its own.
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            if (this._shape.GeoPath == null) return null;
            GeomPathsInfo gpi = this._shape.GeoPath;
            int count = gpi.GeomPathInfos.Count;
            System.Drawing.Drawing2D.GraphicsPath[] paths = new System.Drawing.Drawing2D.GraphicsPath[count];
            int width = 0;
            int height = 0;
            float dx = 0;
            float dy = 0;
            float dx1 = 0;
            float dy1 = 0;
            float dx2 = 0;
            float dy2 = 0;
            float dx3 = 0;
            float dy3 = 0;
            int left = (int)rectangle.X;
            int top = (int)rectangle.Y;
            int playWidth = (int)rectangle.Width;
            int playHeight = (int)rectangle.Height;
            for (int i = 0; i < count; i++)
            {
                width = (int)((GeomPathInfo)gpi.GeomPathInfos[i]).Width;
                height = (int)((GeomPathInfo)gpi.GeomPathInfos[i]).Height;
                // A zero Width or Height is raised to 1 so the scaling below never divides by
                // zero; the raw coordinate is then multiplied by the full rectangle size.
                if (width == 0) width = 1;
                if (height == 0) height = 1;
                foreach (PathInfo pathInfo in ((GeomPathInfo)gpi.GeomPathInfos[i]).PathList)
                {
                    Point[] pts = new Point[4];
                    // Only point lists with 1, 2 or 4 entries are copied; with any other count
                    // every slot stays at (0, 0). MoveTo reads slot 0, LineTo slot 1 and CurveTo
                    // slots 1 to 3, so a line entry needs two points and a curve needs four.
                    if (pathInfo.PointList.Count == 1)
                        pts[0] = (Point)pathInfo.PointList[0];
                    if (pathInfo.PointList.Count == 2)
                    {
                        pts[0] = (Point)pathInfo.PointList[0];
                        pts[1] = (Point)pathInfo.PointList[1];
                    }
                    if (pathInfo.PointList.Count == 4)
                    {
                        pts[0] = (Point)pathInfo.PointList[0];
                        pts[1] = (Point)pathInfo.PointList[1];
                        pts[2] = (Point)pathInfo.PointList[2];
                        pts[3] = (Point)pathInfo.PointList[3];
                    }

                    switch (pathInfo.Type)
                    {
                        case MsoPathType.MsopathClose:
                            path.CloseFigure();
                            break;
                        case MsoPathType.MsopathMoveTo:
                            path.StartFigure();
                            dx = ((float)(pts[0].X)) / width * playWidth + left;
                            dy = ((float)(pts[0].Y)) / height * playHeight + top;
                            break;
                        case MsoPathType.MsopathLineTo:
                            dx1 = ((float)(pts[1].X)) / width * playWidth + left;
                            dy1 = ((float)(pts[1].Y)) / height * playHeight + top;
                            path.AddLine(dx, dy, dx1, dy1);
                            dx = dx1;
                            dy = dy1;
                            break;
                        case MsoPathType.MsopathCurveTo:
                            dx1 = ((float)(pts[1].X)) / width * playWidth + left;
                            dy1 = ((float)(pts[1].Y)) / height * playHeight + top;
                            dx2 = ((float)(pts[2].X)) / width * playWidth + left;
                            dy2 = ((float)(pts[2].Y)) / height * playHeight + top;
                            dx3 = ((float)(pts[3].X)) / width * playWidth + left;
                            dy3 = ((float)(pts[3].Y)) / height * playHeight + top;
                            path.AddBezier(dx, dy, dx1, dy1, dx2, dy2, dx3, dy3);
                            dx = dx3;
                            dy = dy3;
                            break;
                    }
                }
                paths[i] = path;
            }
            return paths;
        }


        /// <summary>
        /// Draws the graph.
        /// </summary>
        internal override void DrawShapeGraph()
        {
            DrawShapeGraphNew();
        }

        /// <summary>
        /// Builds one path per geometry path, each with its ShowStroke and ShowFill information.
        /// </summary>
        /// <param name="rectangle">The rectangle.</param>
        private GraphicsPathData[] GetPathsNew(RectangleF rectangle)
        {
            // Returns null when the shape has no GeoPath; otherwise returns an array with one
            // entry per geometry path. Each entry is created before the loop, so every slot is
            // non-null even when its path list is empty.
            GraphicsPath path = null;
            
            if (this._shape.GeoPath == null) return null;
                        
            GeomPathsInfo gpi = this._shape.GeoPath;
            int count = gpi.GeomPathInfos.Count;
            
            GraphicsPathData[] results = new GraphicsPathData[count];
            for (int i = 0; i < count; i++)
            {
                results[i] = new GraphicsPathData();
            }

            // dx and dy hold the current position in drawing units. They are declared outside the
            // loop, so a geometry path that starts with a line or curve instead of a move
            // continues from the last point of the previous path.
            int width = 0;
            int height = 0;
            float dx = 0;
            float dy = 0;
            float dx1 = 0;
            float dy1 = 0;
            float dx2 = 0;
            float dy2 = 0;
            float dx3 = 0;
            float dy3 = 0;
            // The rectangle is truncated to int, so fractional position and size are dropped
            // before scaling.
            int left = (int)rectangle.X;
            int top = (int)rectangle.Y;
            int playWidth = (int)rectangle.Width;
            int playHeight = (int)rectangle.Height;
            GeomPathInfo pathInfoData = null;
            for (int i = 0; i < count; i++)
            {
                pathInfoData = (GeomPathInfo)gpi.GeomPathInfos[i];
                width = (int)((GeomPathInfo)gpi.GeomPathInfos[i]).Width;
                height = (int)((GeomPathInfo)gpi.GeomPathInfos[i]).Height;
                if (width == 0) width = 1;
                if (height == 0) height = 1;

                // A fresh path for each geometry path keeps its fill and stroke flags tied to its
                // own figures only.
                path = new System.Drawing.Drawing2D.GraphicsPath();
                foreach (PathInfo pathInfo in ((GeomPathInfo)gpi.GeomPathInfos[i]).PathList)
                {

                    Point[] pts = new Point[4];
                    if (pathInfo.PointList.Count == 1)
                        pts[0] = (Point)pathInfo.PointList[0];
                    if (pathInfo.PointList.Count == 2)
                    {
                        pts[0] = (Point)pathInfo.PointList[0];
                        pts[1] = (Point)pathInfo.PointList[1];
                    }
                    if (pathInfo.PointList.Count == 4)
                    {
                        pts[0] = (Point)pathInfo.PointList[0];
                        pts[1] = (Point)pathInfo.PointList[1];
                        pts[2] = (Point)pathInfo.PointList[2];
                        pts[3] = (Point)pathInfo.PointList[3];
                    }

                    switch (pathInfo.Type)
                    {
                        case MsoPathType.MsopathClose:
                            path.CloseFigure();
                            break;
                        case MsoPathType.MsopathMoveTo:
                            // StartFigure begins a new figure without closing the current one, so
                            // the next line or curve starts at the moved-to point.
                            path.StartFigure();
                            // Example: with a path Width of 21600, playWidth 200 and left 50, an X
                            // of 10800 maps to 10800 / 21600 * 200 + 50 = 150. The cast to float
                            // keeps the division from being an integer division.
                            dx = ((float)(pts[0].X)) / width * playWidth + left;
                            dy = ((float)(pts[0].Y)) / height * playHeight + top;
                            break;
                        case MsoPathType.MsopathLineTo:
                            dx1 = ((float)(pts[1].X)) / width * playWidth + left;
                            dy1 = ((float)(pts[1].Y)) / height * playHeight + top;
                            // The segment runs from the current position to the new point, which
                            // then becomes the current position for the next entry.
                            path.AddLine(dx, dy, dx1, dy1);
                            dx = dx1;
                            dy = dy1;
                            break;
                        case MsoPathType.MsopathCurveTo:
                            dx1 = ((float)(pts[1].X)) / width * playWidth + left;
                            dy1 = ((float)(pts[1].Y)) / height * playHeight + top;
                            dx2 = ((float)(pts[2].X)) / width * playWidth + left;
                            dy2 = ((float)(pts[2].Y)) / height * playHeight + top;
                            dx3 = ((float)(pts[3].X)) / width * playWidth + left;
                            dy3 = ((float)(pts[3].Y)) / height * playHeight + top;
                            // pts[1] and pts[2] are the control points and pts[3] is the end point
                            // of a cubic Bézier that starts at the current position.
                            path.AddBezier(dx, dy, dx1, dy1, dx2, dy2, dx3, dy3);
                            dx = dx3;
                            dy = dy3;
                            break;
                    }
                }
                results[i].path = path;
                // The flags come from the geometry path itself, so one freeform can mix filled
                // parts with outline-only parts.
                results[i].showFill = pathInfoData.ShowFill;
                results[i].showStroke = pathInfoData.ShowStroke;
            }
            return results;
        }

        /// <summary>
        /// Draws the graph new.
        /// </summary>
        internal void DrawShapeGraphNew()
        {
            
            //Store the ShapeData in seperate variables
            float x = this._shape.OriginalRect.X;
            float y = this._shape.OriginalRect.Y;
            float w = this._shape.OriginalRect.Width;
            float h = this._shape.OriginalRect.Height;
            // The original rectangle sets both the position and the size that path coordinates are
            // scaled into.
            RectangleF toPlayRect = new RectangleF(x, y, w, h);
            
            
            //Save the Graphics state
            System.Drawing.Drawing2D.GraphicsState state = _graphics.Save();
            // Anti-aliasing stays on for the text drawn later as well, since the state is restored
            // only at the end.
            _graphics.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);

            //Get The GraphicsPathData which contains the Path & ShowStroke & ShowFill information and paint GARMENIX paint objects
            
            Aspose.Cells.Internal.Rendering.GarmenixPen pen = UtilShape2003.GetPen(this._shape.Line);
            GraphicsPathData[] results = GetPathsNew(toPlayRect);
            System.Drawing.Brush fillBrush = null;
            
            
            int count;
            // With no paths, the pen is disposed and the state restored before returning, so
            // nothing is drawn, not even the text.
            if (results == null || results.Length == 0)
            {
                pen.Dispose();
                _graphics.Restore(state);
                return;
            }
            count = results.Length;
            for (int i = 0; i < count; i++)
            {
                // Each path is filled before it is stroked, so its outline lies over its own fill.
                // A brush is made for each path from the fill settings and that path, then
                // disposed right after use.
                if ((!_shape.Fill.IsNoFill) && (results[i].showFill) )
                {
                    fillBrush = UtilShape2003.GetFillBrush(_shape.Fill,results[i].path);
                    _graphics.FillPath(fillBrush, results[i].path);
                    fillBrush.Dispose();
                }
                if ((!_shape.Line.IsNoLine) && (results[i].showStroke) )
                {
                    _graphics.DrawPath(pen, results[i].path);
                }
                // Paths are disposed as soon as they are drawn, so the results array must not be
                // used after this loop.
                results[i].path.Dispose();
            }
            // One pen serves every path and is disposed once. The text is then drawn while the
            // changed state is still in place, and the restore comes last.
            pen.Dispose();

            //Apply the text
            this.DrawText();
            

            //Restore the Graphics state to its original Placement and Formatiing
            _graphics.Restore(state);
        }
    }
}
