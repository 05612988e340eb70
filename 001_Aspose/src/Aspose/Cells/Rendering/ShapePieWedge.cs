/*
 * Draws a pie wedge by running a fixed custom geometry with no adjust values through Geometry2D
 * and keeping the first resulting path. The text goes in a box anchored at the shape's
 * bottom-right corner.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    internal  class ShapePieWedge : BaseShape
    {
        /// <summary>
        /// Holds the path from the latest GenerateRoundedGraph call and is replaced on every call.
        /// </summary>
        GraphicsPath mShapePath = null;
        internal  ShapePieWedge(AbstractGraphics g,  float x, float y, ShapeShape2007 shape)
            :base(g,x, y, shape) 
        { 
        }

        internal override  GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            mShapePath = new GraphicsPath();
            GraphicsPath[] sPathes = GenerateGraphs(_shape, rectangle);
            // If the geometry yields no elements, the empty path created above is returned
            // instead.
            if (sPathes.Length > 0)
            {
                mShapePath = sPathes[0];
            }
            return mShapePath;

        }

        internal static GraphicsPath[] GenerateGraphs(BaseShapeDrawing drawingShape, RectangleF rectangle)
        {
            // The single path is a move, two lines, an arc and a close, with guides named cd2 and
            // cd4 and fixed adjustment points. Because the geometry is fixed, only the rectangle
            // handed to CreateShapeElements changes the result, including where it is placed.
            Geometry2D sp = new Geometry2D(new AdjustValueEx[0], new GeometryGuideEx[]{new GeometryGuideEx("cd2", GeometryGuideOperationEx.Val, -27273042329601L, 1L, 2L, true),new GeometryGuideEx("cd4", GeometryGuideOperationEx.Val, -27273042329601L, 1L, 4L, true)}, null, new AdjustHandle[0], new PathEx[]{
				new PathEx(new PathCommandEx[]{PathCommandEx.MoveTo, PathCommandEx.LineTo, PathCommandEx.LineTo, PathCommandEx.ArcTo, PathCommandEx.Close}, new long[]{-27273042329610L,
				-27273042329609L, -27273042329610L, -27273042329611L,
				-27273042329608L, -27273042329611L, -27273042329602L,
				-27273042329603L, -27273042329612L, -27273042329613L,
				}, 0, 0, PathFillModeEx.None, true, true)
			}, new AdjustmentPoint(-27273042329608L,
				-27273042329609L)
			, new AdjustmentPoint(-27273042329610L,
				-27273042329611L)
			 );
            sp.Preset = ShapeTypeEx.Custom;
            GraphicsPath[] path = sp.CreateShapeElements(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
            

            return path;
        }
        internal override void DrawText()
        {
            
            // Each side is divided by the square root of 2, and the box is aligned to the right
            // and bottom edges of OriginalRect. A 100 by 100 shape gives a 70.71 square that
            // starts 29.29 from the left and top.
            float width = (float)(_shape.OriginalRect.Width / Math.Sqrt(2));
            float height = (float)(_shape.OriginalRect.Height / Math.Sqrt(2));
            RectangleF rect = new RectangleF(); 
            rect.X = _shape.OriginalRect.Right - width; 
            rect.Y = _shape.OriginalRect.Bottom - height; 
            rect.Width = width; 
            rect.Height = height;
            base.DrawText(rect);
        }

    }
}
