/*
 * Draws a straight connector-style line by building a fixed custom geometry with a single path: a
 * MoveTo to one connection site followed by a LineTo to the other. The geometry is laid out in a
 * rectangle of the shape's OriginalRect size. Outside a group the rectangle starts at the negated
 * MindRectangle origin; inside a group it starts at the stored _offsetX/_offsetY. DrawShapeGraph
 * rebuilds the paths, strokes them when the shape has a line, draws the text, and disposes what it
 * created.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Aspose.Cells.Rendering
{
    using GraphicsState = System.Drawing.Drawing2D.GraphicsState;
    using SmoothingMode = System.Drawing.Drawing2D.SmoothingMode;
    using RectangleF = System.Drawing.RectangleF;
    using Graphics = System.Drawing.Graphics;
    using Aspose.Cells.Internal.Rendering;

    /// <summary>
    /// Renderer for a line shape whose segment is produced by a custom Geometry2D rather than by
    /// stored path data.
    /// </summary>
    internal class ShapeLine2Shape2007 : BaseShape
	{
		internal ShapeLine2Shape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) 
			: base(g, x, y, shape)
		{
		}

        //Полигоны фигуры Linked2 (отрезки)
        internal GraphicsPath[] GenerateGraphs()
        {
            // There are no adjust values; the guides and connection sites below are referenced by
            // long constants.
            AdjustValueEx[] ajustValueLst1 = new AdjustValueEx[0];
            GeometryGuideEx[] geometryGuideLst1 = new GeometryGuideEx[2];
            geometryGuideLst1[0] = new GeometryGuideEx("cd4", (GeometryGuideOperationEx)(byte)0, -27273042329601L, 1L, 4L, true);
            geometryGuideLst1[1] = new GeometryGuideEx("3cd4", (GeometryGuideOperationEx)(byte)0, -27273042329601L, 3L, 4L, true);
            ConnectionSite[] connectionSiteLst1 = new ConnectionSite[2];
            // Each connection site holds three reference constants; the first two of each reappear
            // as the path's vertex values below.
            connectionSiteLst1[0] = new ConnectionSite(-27273042329608L, -27273042329609L, -27273042329612L);
            connectionSiteLst1[1] = new ConnectionSite(-27273042329610L, -27273042329611L, -27273042329613L);
            
            PathEx[] pathLst1 = new PathEx[1];
            PathCommandEx[] pathCommandLst1 = new PathCommandEx[2];
            pathCommandLst1[0] = PathCommandEx.MoveTo;
            pathCommandLst1[1] = PathCommandEx.LineTo;
            long[] pathVertices1 = new long[4];
            pathVertices1[0] = -27273042329608L;
            pathVertices1[1] = -27273042329609L;
            pathVertices1[2] = -27273042329610L;
            pathVertices1[3] = -27273042329611L;
            // The four vertex values are consumed as two points: the MoveTo takes the first pair
            // and the LineTo the second.
            pathLst1[0] = new PathEx(pathCommandLst1, pathVertices1, 0L, 0L, PathFillModeEx.Normal, true, true);
            
            Geometry2D geometry1 = new Geometry2D(ajustValueLst1, geometryGuideLst1, connectionSiteLst1, (AdjustHandle[])null, pathLst1, (AdjustmentPoint)null, (AdjustmentPoint)null);
            geometry1.Preset = ShapeTypeEx.Custom;

            float offsetX = 0;
            float offsetY = 0;
            // Shapes outside a group are shifted by the negated MindRectangle origin; grouped
            // shapes use offsets already held by the base renderer.
            if (!_shape.IsInGroup)
            {
                offsetX = -_shape.MindRectangle.X;
                offsetY = -_shape.MindRectangle.Y;
            }
            else
            {
                offsetX = _offsetX;
                offsetY = _offsetY;
            }

            float w = _shape.OriginalRect.Width;
            float h = _shape.OriginalRect.Height;
            RectangleF rectangle = new RectangleF(offsetX, offsetY, w, h);

            // The geometry turns the path list into GraphicsPaths laid out in this rectangle.
            GraphicsPath[] paths = geometry1.CreateShapeElements(rectangle.X,
                rectangle.Y, rectangle.Width, rectangle.Height);                
            
            return paths;
        }

        /// <summary>
        /// Draw shape graph.
        /// </summary>
        internal override void DrawShapeGraph()
		{
            var paths = GenerateGraphs();
            
    		int numFigures = paths.Length;
            // Nothing is drawn and nothing is disposed when the geometry produced no paths.
            if (numFigures > 0)
            {
                GraphicsState gs = _graphics.Save();
                _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

                // The offset is chosen the same way as in GenerateGraphs, so the rectangle here
                // matches the one the paths were built in.
                float offsetX = 0;
                float offsetY = 0;
                if (!_shape.IsInGroup)
                {
                    offsetX = -_shape.MindRectangle.X;
                    offsetY = -_shape.MindRectangle.Y;
                }
                else
                {
                    offsetX = _offsetX;
                    offsetY = _offsetY;
                }

                float w = _shape.OriginalRect.Width;
                float h = _shape.OriginalRect.Height;
                RectangleF rectangle = new RectangleF(offsetX, offsetY, w, h);

                GraphicsPath path = new GraphicsPath();
                path.AddRectangle(rectangle);
                System.Drawing.Brush fillBrush = UtilShape2007.GetFillBrush(_shape.Fill, path);
                GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);
    			
                // Only the outline is drawn; each path is stroked only when the shape has a line.
                for (int i = 0; i < numFigures; i++)
                {
    				if(!_shape.Line.IsNoLine)
                    {
                        _graphics.DrawPath(pen, paths[i]);
                    }
                }
                // Text is drawn inside the same saved state, so it shares the antialiasing
                // setting.
                DrawText();
                
                _graphics.Restore(gs);
                path.Dispose();
                pen.Dispose();
                if (fillBrush != null)
                {
                    fillBrush.Dispose();
                }
                // The generated paths are disposed here, after the state has been restored.
                for (int i = 0; i < numFigures; i++)
                {
                    paths[i].Dispose();
                }
            }
        }
	}
}
