/*
 * Draws a cloud from eleven elliptical arcs, each placed and sized as fixed fractions of the
 * bounding rectangle. Wide shapes use one table of start and sweep angles; tall or square shapes
 * use another. The isGetFillPath flag switches GenerateRoundedGraph between two forms: one
 * continuous figure used for filling, and eleven separate open arcs used for stroking. The stroke
 * form uses different angles for some arcs. FillRoundedGraph sets the flag only for the duration
 * of the base fill call, so any other request gets the stroke form. TextRect uses a fixed inner
 * box unless SmartTextRect supplies one.
 */
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    internal class ShapeCloudShape2007 : BaseShape
    {

        internal ShapeCloudShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {





        }


        /// <summary>
        /// False except while FillRoundedGraph runs; GenerateRoundedGraph reads it to choose the
        /// fill form or the stroke form.
        /// </summary>
        private bool isGetFillPath = false;
        /// <summary>
        /// Builds the cloud at rectangle's own X and Y. Each AddArc gets left, top, width and
        /// height as fractions of the rectangle, then a start angle and a clockwise sweep in
        /// degrees. For a 200 by 100 rectangle the first arc's box is at (17.6, 9.7) and measures
        /// 63.6 by 44.5.
        /// </summary>
        internal override System.Drawing.Drawing2D.GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float width = rectangle.Width;
            float height = rectangle.Height;
            GraphicsPath graphicsPath = new GraphicsPath();


            // Width not greater than height selects the second angle table. Both tables use the
            // same eleven arc boxes.
            if (width > height)
            {
                // Arcs added to one figure are joined by straight segments from each arc's end to
                // the next arc's start, so together they bound a single region to fill.
                if (isGetFillPath)
                {
                    graphicsPath.AddArc(x + 0.088f * width, y + 0.097f * height, 0.318f * width, 0.445f * height, 175, 130);
                    graphicsPath.AddArc(x + 0.307f * width, y + 0.034f * height, 0.250f * width, 0.371f * height, 205, 115);
                    graphicsPath.AddArc(x + 0.503f * width, y + 0.008f * height, 0.212f * width, 0.329f * height, 210, 113);
                    graphicsPath.AddArc(x + 0.650f * width, y + 0.005f * height, 0.245f * width, 0.400f * height, 230, 112);
                    graphicsPath.AddArc(x + 0.736f * width, y + 0.132f * height, 0.243f * width, 0.329f * height, 290, 87);
                    graphicsPath.AddArc(x + 0.7f * width, y + 0.281f * height, 0.3f * width, 0.426f * height, 330, 110);
                    graphicsPath.AddArc(x + 0.597f * width, y + 0.511f * height, 0.271f * width, 0.374f * height, 0, 125);
                    graphicsPath.AddArc(x + 0.356f * width, y + 0.610f * height, 0.313f * width, 0.396f * height, 15, 140);
                    graphicsPath.AddArc(x + 0.127f * width, y + 0.555f * height, 0.320f * width, 0.392f * height, 45, 120);
                    graphicsPath.AddArc(x + 0.021f * width, y + 0.563f * height, 0.192f * width, 0.264f * height, 72, 145);
                    graphicsPath.AddArc(x + 0.003f * width, y + 0.340f * height, 0.210f * width, 0.275f * height, 135, 120);
                }
                else
                {
                    // StartFigure before each later arc keeps every bump a separate open stroke,
                    // so no joining segments are drawn across the cloud.
                    graphicsPath.AddArc(x + 0.088f * width, y + 0.097f * height, 0.318f * width, 0.445f * height, 170, 150);
                    graphicsPath.StartFigure();
                    graphicsPath.AddArc(x + 0.307f * width, y + 0.034f * height, 0.250f * width, 0.371f * height, 205, 115);
                    graphicsPath.StartFigure();
                    graphicsPath.AddArc(x + 0.503f * width, y + 0.008f * height, 0.212f * width, 0.329f * height, 200, 120);


                    graphicsPath.StartFigure();
                    graphicsPath.AddArc(x + 0.650f * width, y + 0.005f * height, 0.245f * width, 0.400f * height, 210, 137);
                    graphicsPath.StartFigure();
                    graphicsPath.AddArc(x + 0.736f * width, y + 0.132f * height, 0.243f * width, 0.329f * height, 290, 110);
                    graphicsPath.StartFigure();
                    graphicsPath.AddArc(x + 0.700f * width, y + 0.281f * height, 0.3f * width, 0.426f * height, 330, 110);
                    graphicsPath.StartFigure();
                    graphicsPath.AddArc(x + 0.597f * width, y + 0.511f * height, 0.271f * width, 0.374f * height, 303, 185);
                    graphicsPath.StartFigure();
                    graphicsPath.AddArc(x + 0.356f * width, y + 0.610f * height, 0.313f * width, 0.396f * height, 0, 168);
                    graphicsPath.StartFigure();
                    graphicsPath.AddArc(x + 0.127f * width, y + 0.555f * height, 0.320f * width, 0.392f * height, 45, 120);
                    graphicsPath.StartFigure();
                    graphicsPath.AddArc(x + 0.021f * width, y + 0.563f * height, 0.192f * width, 0.264f * height, 55, 160);
                    graphicsPath.StartFigure();
                    graphicsPath.AddArc(x + 0.003f * width, y + 0.340f * height, 0.210f * width, 0.275f * height, 90, 172);
                }
            }
            else
            {
                if (isGetFillPath)
                {
                    graphicsPath.AddArc(x + 0.088f * width, y + 0.097f * height, 0.318f * width, 0.445f * height, 170, 120);
                    graphicsPath.AddArc(x + 0.307f * width, y + 0.034f * height, 0.250f * width, 0.371f * height, 227, 65);
                    graphicsPath.AddArc(x + 0.503f * width, y + 0.008f * height, 0.212f * width, 0.329f * height, 225, 75);
                    graphicsPath.AddArc(x + 0.650f * width, y + 0.005f * height, 0.245f * width, 0.400f * height, 240, 95);
                    graphicsPath.AddArc(x + 0.736f * width, y + 0.132f * height, 0.243f * width, 0.329f * height, 280, 130);
                    graphicsPath.AddArc(x + 0.7f * width, y + 0.281f * height, 0.3f * width, 0.426f * height, 312, 125);
                    graphicsPath.AddArc(x + 0.597f * width, y + 0.511f * height, 0.271f * width, 0.374f * height, 0, 110);
                    graphicsPath.AddArc(x + 0.356f * width, y + 0.610f * height, 0.313f * width, 0.396f * height, 20, 117);
                    graphicsPath.AddArc(x + 0.127f * width, y + 0.555f * height, 0.320f * width, 0.392f * height, 62, 83);
                    graphicsPath.AddArc(x + 0.021f * width, y + 0.563f * height, 0.192f * width, 0.264f * height, 72, 167);
                    graphicsPath.AddArc(x + 0.003f * width, y + 0.340f * height, 0.210f * width, 0.275f * height, 110, 152);
                }
                else
                {
                    graphicsPath.AddArc(x + 0.088f * width, y + 0.097f * height, 0.318f * width, 0.445f * height, 160, 140);
                    graphicsPath.StartFigure();
                    graphicsPath.AddArc(x + 0.307f * width, y + 0.034f * height, 0.250f * width, 0.371f * height, 222, 81);
                    graphicsPath.StartFigure();
                    graphicsPath.AddArc(x + 0.503f * width, y + 0.008f * height, 0.212f * width, 0.329f * height, 210, 93);

                    graphicsPath.StartFigure();
                    graphicsPath.AddArc(x + 0.650f * width, y + 0.005f * height, 0.245f * width, 0.400f * height, 230, 110);
                    graphicsPath.StartFigure();
                    graphicsPath.AddArc(x + 0.736f * width, y + 0.132f * height, 0.243f * width, 0.329f * height, 280, 140);
                    graphicsPath.StartFigure();
                    graphicsPath.AddArc(x + 0.700f * width, y + 0.281f * height, 0.3f * width, 0.426f * height, 310, 135);
                    graphicsPath.StartFigure();
                    graphicsPath.AddArc(x + 0.597f * width, y + 0.511f * height, 0.271f * width, 0.374f * height, 290, 182);
                    graphicsPath.StartFigure();
                    graphicsPath.AddArc(x + 0.356f * width, y + 0.610f * height, 0.313f * width, 0.396f * height, 0, 155);
                    graphicsPath.StartFigure();
                    graphicsPath.AddArc(x + 0.127f * width, y + 0.555f * height, 0.320f * width, 0.392f * height, 62, 91);
                    graphicsPath.StartFigure();
                    graphicsPath.AddArc(x + 0.021f * width, y + 0.563f * height, 0.192f * width, 0.264f * height, 72, 167);
                    graphicsPath.StartFigure();
                    graphicsPath.AddArc(x + 0.003f * width, y + 0.340f * height, 0.210f * width, 0.275f * height, 90, 172);
                }
            }

            // Under winding fill, areas the figure crosses over itself still count as inside.
            graphicsPath.FillMode = FillMode.Winding;

            return graphicsPath;
        }

        /// <summary>
        /// A rectangle from SmartTextRect is returned unchanged. Otherwise the box is offset and
        /// sized by fixed fractions of the shape's original size, replacing the incoming width and
        /// height. For 200 by 100 it moves by 30.8 and 16.9 and becomes 114.4 by 56.5.
        /// </summary>
        internal override RectangleF TextRect(RectangleF rectText)
        {
            if (SmartTextRect(ref rectText)) return rectText;
            // Only this rectangle's width and height are used; _x and _y do not affect the result.
            RectangleF rect = new RectangleF(_x, _y, _shape.OriginalRect.Width, _shape.OriginalRect.Height);
            rectText.X += rect.Width * 0.1540470f;
            rectText.Y += rect.Height * 0.16949153f;
            rectText.Width = rect.Width * 0.57180154f;
            rectText.Height = rect.Height * 0.56497175f;

            return rectText;
        }

        /// <summary>
        /// Any GenerateRoundedGraph call made during the base fill therefore builds the joined fill
        /// form; afterwards the flag returns to the stroke form.
        /// </summary>
        internal override void FillRoundedGraph(AbstractGraphics graphics, float x, float y, float width, float height)
        {
            isGetFillPath = true;
            base.FillRoundedGraph(graphics, x, y, width, height);
            isGetFillPath = false;
        }
    }
}
