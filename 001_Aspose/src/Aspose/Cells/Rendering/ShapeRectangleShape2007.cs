/*
 * Draws a rectangle shape. The fill, inner shadow and outline come first. Flips from the shape and
 * its group ancestors then decide whether the graphics is mirrored before the text is drawn,
 * either directly or through an off-screen 3D text cube. The constructor turns on anti-aliased
 * text for large WordArt.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Represent Rectangle shape.
    /// </summary>
    internal class ShapeRectangleShape2007 : BaseShape
    {
        /// <summary>
        /// Selects the 3D text branch in DrawShapeGraph.
        /// </summary>
        bool isDraw3dText = false;
        internal ShapeRectangleShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
            // Anti-aliased text is turned on only for WordArt with a font size above 14.
            if (shape.SourceShape.IsWordArt && shape.Font.Size > 14)
            {
                g.SetTextRenderingHint(System.Drawing.Text.TextRenderingHint.AntiAlias, true);
            }
        }
        private void DrawRectangleBase(AbstractGraphics g, BaseShapeDrawing shape)
        {
            Draw3DEffects();

            RectangleF rect = shape.OriginalRect;

            bool drawLine = false;

            if (!shape.Fill.IsNoFill)
            {
                GraphicsPath path = GenerateRoundedGraph(rect);

                shape.Paths = path;


                // The gradient angle is negated for the fill when exactly one flip is set and
                // AjustFillAngle returns false. It is restored afterward, so the stored angle is
                // unchanged; for example, 45 is used as -45 for a horizontal-only flip.
                ShapeGradientFill fill = shape.Fill.FillFormat.GradientFill;
                float degree = fill.Angle;
                bool result = AjustFillAngle(shape);

                if (!result)
                {
                    fill.Angle = (shape.IsHorizonalFlipped ^ shape.IsVerticalFlipped) ? -degree : degree;
                }
                DrawInnerShadow(g, _x, _y, rect.Width, rect.Height);
                fill.Angle = degree;
            }

            if (!shape.Line.IsNoLine && !drawLine)
            {
                // Arrowheads are cleared while the pen is built and the rectangle is drawn, then
                // restored, so the outline has none and the line settings are left as they were.
                ArrowheadStyleType beginHead = shape.Line.BeginheadStyle;
                ArrowheadStyleType endHead = shape.Line.EndheadStyle;
                shape.Line.BeginheadStyle = ArrowheadStyleType.None;
                shape.Line.EndheadStyle = ArrowheadStyleType.None;
                GarmenixPen pen = UtilShape2007.GetPen(shape.Line);

                // Lines of weight 1 or less are drawn on an integer rectangle whose X, Y, width
                // and height are truncated, so 10.7 becomes 10.
                if (shape.Line.Weight <= 1)
                {
                    System.Drawing.Rectangle rr = new System.Drawing.Rectangle((int)shape.X, (int)shape.Y, (int)shape.Width, (int)shape.Height);
                    g.DrawRectangle(pen, rr);
                }
                else
                {
                    g.DrawRectangle(pen, shape.X, shape.Y, shape.Width, shape.Height);
                }

                shape.Line.BeginheadStyle = beginHead;
                shape.Line.EndheadStyle = endHead;
            }

            Hyperlink link = shape.SourceShape.Hyperlink;
            // A hyperlink area is registered here only for shapes inside a group.
            if (link != null && link.Address != null && shape.IsInGroup)
            {
                g.AddHyperlink(shape.OriginalRect, link.Address);
            }
        }
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rectangle);
            return path;
        }
        internal override void DrawShapeGraph()
        {
            DrawRectangleBase(_graphics, _shape);

            RectangleF newRect = new RectangleF(_shape.OriginalRect.Location, _shape.OriginalRect.Size);
            bool flipH = _shape.IsHorizonalFlipped;
            bool flipV = _shape.IsVerticalFlipped;
            // Unless the shape is rendered alone, the flips of each GroupShape ancestor are XORed
            // in. A horizontally flipped shape inside a horizontally flipped group therefore ends
            // up unflipped.
            if (!_shape.IsRenderAlone)
            {
                for (GroupShape p = _shape.SourceShape.ShapeParent as GroupShape; p != null; p = p.ShapeParent as GroupShape)
                {
                    flipH ^= p.IsFlippedHorizontally;
                    flipV ^= p.IsFlippedVertically;
                }
            }
            
            float x1 = newRect.X + newRect.Width / 2;
            float y1 = newRect.Y + newRect.Height / 2;
            int flipType = UtilShape2007.GetFlipType(flipH, flipV);
            // Flip types 2 and 4 mirror across the vertical line through the rectangle's centre,
            // because the matrix maps x to 2*x1 - x. With x1 at 150, a point at 100 goes to 200.
            // The transform is applied after the rectangle is drawn, so it affects only the text.
            switch (flipType)
            {
                case 2:
                case 4:
                    Matrix newm = new Matrix(-1, 0, 0, 1, x1 * 2, 0);
                    _graphics.MultiplyTransform(newm);
                    break;
            }

            int g = GraphicsFactory.NativeGraphics;
            // The 3D branch draws the text onto a separate graphics of the rectangle's size,
            // rounded to the nearest pixel. It turns that bitmap into a TextCube using the shape's
            // ThreeDFormat, draws the resulting bitmap centred in the rectangle, and then disposes
            // it.
            if (isDraw3dText && !_shape.IsInGroup)
            {
                RectangleF rectInShape = newRect;
                using (AbstractGraphics GARMENIXGraphics = GraphicsFactory.CreateGraphics(g,
                     (int)(rectInShape.Width + 0.5), (int)(rectInShape.Height + 0.5), System.Drawing.Imaging.ImageFormat.Png, _graphics.GetImageOptions(), (System.IO.Stream)null, (ShapeDrawing)null, _graphics.GetTextHandler()))
                {
                    ShapeRectangleShape2007 rectDrawingObj = new ShapeRectangleShape2007(GARMENIXGraphics, _x, _y, (ShapeShape2007)_shape);
                    rectDrawingObj.DrawText();
                    BaseCube cube = new TextCube(rectInShape, rectInShape, GARMENIXGraphics.GetBitmap(),_shape.SourceShape.ThreeDFormat);
                    System.Drawing.Bitmap bitmap = cube.ViewPort.GetBitmap();
                    float valsaVo = rectInShape.X + (rectInShape.Width - bitmap.Width) / 2.0f;
                    float shapeY = rectInShape.Y + (rectInShape.Height - bitmap.Height) / 2.0f;
                    _graphics.DrawImage(bitmap ,valsaVo, shapeY, bitmap.Width, bitmap.Height);
                    bitmap.Dispose();
                }
            }
            else
            {
                base.DrawText(newRect);
            }
        }
       
    }


}
