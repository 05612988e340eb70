/*
 * Draws four kinds of preset shape outlines and their text onto an AbstractGraphics, each class
 * extending BaseShape and built from a graphics target, a position and a ShapeShape2007 model. The
 * banded shape and the scroll shape each build five separate GraphicsPath parts from one GetPath
 * method chosen by an integer sign. They fill some parts with the normal fill brush and the rest
 * with a shadow brush, stroke every part, and then lay out text in a rectangle derived from the
 * same adjust values. The wave shape instead gives the base class one closed Bezier outline
 * through GenerateRoundedGraph and a shrunken text area through TextRect. Geometry sizes come from
 * the shape's AdjustValues divided by Proportion, with fixed defaults when too few values exist.
 * The static GetConnectionPoints methods return four points per shape from a plain rectangle and
 * the Geometry's ShapeAdjustValues, which are used as direct fractions.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Security.Cryptography;
using Aspose.Cells.Utility;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Rendering;
using Aspose.Cells.Rendering.Shapes;
using Aspose.Cells.Drawing.Pictures;
using Aspose.Cells.Rendering.JumpTable;
using Aspose.Cells.Rendering.TextLayout;
using Aspose.Cells.Rendering.TextLayout.Text;
using Aspose.Cells.Rendering.Shapes.Autoshape;
using Aspose.Cells.Rendering.Shapes.Geometry;
using Aspose.Cells.Rendering.Shapes.Autoshape.Autoshape2007;
using Aspose.Cells.Rendering.Shapes.Autoshape.Autoshape2007.AutoShape2007SubClasses;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// UpRibbonShape2007
    /// </summary>
    internal class ShapeUpRibbonShape2007 : BaseShape
    {
        /// <summary>
        /// Both fields are recomputed at the start of every GetPath call from the adjust values and
        /// the shape's own size, so nothing carries over between calls; GetPath turns them into the
        /// side inset c and the upper height b.
        /// </summary>
        private float m_width = 0;
        private float m_height = 0;
        /// <summary>
        /// Text area read by DrawText; GetPath with sign 0 overwrites it with the middle band, so
        /// the text position depends on that call having run first.
        /// </summary>
        private RectangleF mTextRect = new RectangleF();

        internal ShapeUpRibbonShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
            // Until GetPath(…, 0) runs, text would be laid out over the full original size,
            // anchored at the constructor's x and y.
            mTextRect = new RectangleF(x, y, shape.OriginalRect.Width, shape.OriginalRect.Height);
        }

        /// <summary>
        /// Builds all five parts from the shape bounds, fills parts 0–2 with the normal brush and
        /// parts 3–4 with the shadow brush, strokes all five, and then draws text in the rectangle
        /// that the sign 0 call stored.
        /// </summary>
        internal override void DrawShapeGraph()
        {
            float posX = _shape.X;
            float posY = _shape.Y;
            float wid = _shape.Width;
            float hei = _shape.Height;

            // The brushes are sized from a rectangle over the whole bounds, so gradients span the
            // full shape rather than each part separately.
            RectangleF rect = new RectangleF(posX, posY, wid, hei);
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rect);
            Brush fillBrush = UtilShape2007.GetFillBrush(_shape.Fill, path);
            Brush shadowFillBrush = UtilShape2007.GetShadowFillBrush(_shape.Fill, path);
            GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);

            // Sign 0 must be built before DrawText at the end, because it is the call that sets
            // mTextRect.
            GraphicsPath midPath = GetPath(posX, posY, wid, hei, 0);

            // Sign 1 builds the closed end piece anchored on the left edge at startX.
            GraphicsPath upperhPath = GetPath(posX, posY, wid, hei, 1);

            // Sign 2 builds the closed end piece anchored on the right edge at startX + width.
            GraphicsPath lowerlhPath = GetPath(posX, posY, wid, hei, 2);

            // Sign 3 builds the open fold near the left side of the middle band.
            GraphicsPath upperrhPath = GetPath(posX, posY, wid, hei, 3);

            // Sign 4 builds the matching fold near the right side; any sign other than 0–3 gives
            // this part.
            GraphicsPath lowerrhPath = GetPath(posX, posY, wid, hei, 4);

            //Fill
            if (!_shape.Fill.IsNoFill)
            {
                // Every fill happens before any stroke, so no fill can cover an outline.
                _graphics.FillPath(fillBrush, midPath);
                _graphics.FillPath(fillBrush, upperhPath);
                _graphics.FillPath(fillBrush, lowerlhPath);

                // dark shadows
                _graphics.FillPath(shadowFillBrush, upperrhPath);
                _graphics.FillPath(shadowFillBrush, lowerrhPath);
            }
            //Line              
            if (!_shape.Line.IsNoLine)
            {
                // All five parts are stroked whenever a line exists, even when no fill was drawn.
                _graphics.DrawPath(pen, midPath);
                _graphics.DrawPath(pen, upperhPath);
                _graphics.DrawPath(pen, lowerlhPath);
                _graphics.DrawPath(pen, upperrhPath);
                _graphics.DrawPath(pen, lowerrhPath);
            }

            //Text
            DrawText();
        }
        /// <summary>
        /// Returns one part chosen by sign. The sizes m_width and m_height come from _shape's size,
        /// while positions come from the arguments, so the two only agree when the arguments match
        /// the shape bounds, as they do in DrawShapeGraph.
        /// </summary>
        internal GraphicsPath GetPath(float startX,float startY,float width,float height, int sign)
        {
            GraphicsPath path=new GraphicsPath();
            if (_shape.Geometry != null)
            {
                // Both adjust values are used only when two are present, because index 1 is read
                // as well.
                if (_shape.Geometry.AdjustValues.Count > 1)
                {
                    // Adjust value 0 scales the full height, and adjust value 1 scales half the
                    // width.
                    m_height = _shape.Height * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;
                    m_width = _shape.Width / 2 * Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / Proportion;
                }
                else
                {
                    // Fixed defaults are used when there is no geometry or fewer than two adjust
                    // values; the else branch below repeats them.
                    m_height = _shape.Height * 16667 / Proportion;
                    m_width = _shape.Width / 2 * 50000 / Proportion;
                }
            }
            else
            {
                m_height = _shape.Height * 16667 / Proportion;
                m_width = _shape.Width / 2 * 50000 / Proportion;
            }
            // c is the inset of the middle band from each side, b is the height of its upper part,
            // and rightc equals m_height when height equals _shape.Height. Example: width 200 and
            // m_width 60 give c = 40, so the band runs from x + 40 to x + 160.
            float c = width/2 - m_width;
            float b = height - m_height;
            float rightc = height - b;           
            if (sign == 0)
            {
                // The corner arcs are 0.0555 × width wide, and the straight edges start 0.0277 ×
                // width in, which is half an arc. With width 200, the arcs are 11.1 wide and the
                // lines begin about 5.54 from the band edge.
                path.AddArc(startX + c, startY + b, 0.0555f * width, rightc / 2, 180, 90);
                path.AddLine(startX + c + 0.0277f * width, startY + b, startX + width - 0.0277f * width - c, startY + b);
                path.AddArc(startX + width - 0.0555f * width - c, startY + b, 0.0555f * width, rightc / 2, -90, 90);

                // A new figure keeps the upper outline separate from the lower edge drawn above,
                // so the outline is not joined across them.
                path.StartFigure();
                path.AddLine(startX + width - c, startY + height - 0.75f * rightc, startX + width - c, startY + 0.25f * rightc);

                path.AddArc(startX + width - 0.0555f * width - c, startY, 0.0555f * width, rightc / 2, 0, -90);
                path.AddLine(startX + width - c - 0.0277f * width, startY, startX + c + 0.0277f * width, startY);
                path.AddArc(startX + c, startY, 0.0555f * width, rightc / 2,270,-90);
                path.AddLine(startX + c, startY + 0.25f * rightc, startX + c, startY + height - 0.75f * rightc);
                // The text goes in the middle band between the two insets, from the top down to b.
                mTextRect = new RectangleF(startX + c, startY, width - 2 * c, b);
            }
            else if (sign == 1)
            {
                // This end piece runs from the left edge at height rightc to the band edge, down
                // and around a small curl, then to the bottom-left corner and a notch. With width
                // 200, the notch point sits 25 in from the left.
                path.AddLine(startX, startY + rightc, startX + c, startY + rightc);
                path.AddLine(startX + c, startY + rightc, startX + c, startY + height - 0.75f * rightc);
                path.AddArc(startX + c, startY + b, 0.0555f * width, rightc / 2, 180, -90);
                path.AddLine(startX + c + 0.0277f * width, startY + height - rightc / 2, startX + c + 0.1f * width, startY + height - rightc / 2);
                path.AddArc(startX + c + 0.0722f *  width, startY + b + rightc / 2, 0.0555f * width, rightc / 2, 270, 180);
                path.AddLine(startX, startY + height, startX + 0.125f * width, startY + rightc + b / 2);
                path.AddLine(startX + 0.125f * width, startY + rightc + b / 2, startX, startY + rightc);
                path.CloseFigure();
            }
            else if (sign == 2)
            {
                // This mirrors sign 1 about the right edge, with the notch at 0.875 × width; with
                // width 200, that is 175 from startX.
                path.AddLine(startX + width, startY + rightc, startX + width - c, startY + rightc);
                path.AddLine(startX + width - c, startY + rightc, startX + width - c, startY + height - 0.75f * rightc);
                path.AddArc(startX + width- 0.0555f * width - c, startY + b, 0.0555f * width, rightc / 2, 0, 90);
                path.AddArc(startX + width - c - 0.1277f * width, startY + b + rightc / 2, 0.0555f * width, rightc / 2, 270, -180);
                path.AddLine(startX + width, startY + height, startX + 0.875f * width, startY + rightc + b / 2);
                path.AddLine(startX + 0.875f * width, startY + rightc + b / 2, startX + width, startY + rightc);
                path.CloseFigure();
            }
            else if (sign == 3)
            {
                // Two arcs form the curl and a second open figure forms the straight edges of the
                // fold; the part is not closed, so a fill uses the implicit closing of each
                // figure.
                path.AddArc(startX + c, startY + b, 0.0555f * width, rightc / 2, 270, -180);
                path.AddArc(startX + c + 0.0722f * width, startY + b + rightc / 2, 0.0555f * width, rightc / 2, 270, 90);
                path.StartFigure();
                path.AddLine(startX + c + 0.1277f * width, startY + height - 0.25f * rightc, startX + c + 0.1277f * width, startY + b);
                path.AddLine(startX + c + 0.1277f * width, startY + b, startX + c + 0.0277f * width, startY + b);
            }
            else
            {
                // This mirrors sign 3 using offsets measured from startX + width - c.
                path.AddArc(startX + width - 0.0555f * width - c, startY + b, 0.0555f * width, rightc / 2, 270, 180);
                path.AddArc(startX + width - c - 0.1277f * width, startY + b + rightc / 2, 0.0555f * width, rightc / 2, 270, -90);
                path.StartFigure();
                path.AddLine(startX + width - c - 0.1277f * width, startY + height - 0.25f * rightc, startX + width - c - 0.1277f * width, startY + b);
                path.AddLine(startX + width - c - 0.1277f * width, startY + b, startX + width - c - 0.0277f * width, startY + b);
           }
            return path;
        }

        /// <summary>
        /// Returns top centre, left, bottom and right points. With no adjust values, r =
        /// (0,0,200,120) gives b ≈ 20, so the points are (100,0), (25.54,70), (100,100) and
        /// (174.46,70).
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r, Geometry geometry)
        {
            float wid = r.Width;
            float hei = r.Height;

            float tlX = r.X;
            float tlY = r.Y;
            float brX = r.X + wid;
            float brY = r.Y + hei;

            float cX = tlX + wid / 2;
            float cY = tlY + hei / 2;

            // ShapeAdjustValues are applied as a plain fraction of the height here, not divided by
            // Proportion as in GetPath.
            float b = hei * 0.16667f;//default
            if (geometry != null && geometry.ShapeAdjustValues.Count > 0)
            {
                b = (float)(hei * geometry.ShapeAdjustValues[0].Value);
            }
            PointF[] points = new PointF[4];
            points[0] = new PointF(cX, tlY);
            // The y value is halfway between the bottom and the height b below the top. With hei
            // 120 and b 20, this is 120 - 100/2 = 70; point 3 reuses it.
            points[1] = new PointF(tlX + 0.1277f * wid, brY - (hei - b) / 2);
            points[2] = new PointF(cX, brY - b);
            points[3] = new PointF(brX - 0.1277f * wid, points[1].Y);
            return points;

        }

        /// <summary>
        /// Uses the rectangle stored by GetPath sign 0, or the constructor's full-size rectangle if
        /// that has not run.
        /// </summary>
        internal override void DrawText()
        {
            base.DrawText(mTextRect);
        }


    }
    /// <summary>
    /// VerticalScrollShape2007
    /// </summary>
    internal class ShapeVerticalScrollShape2007 : BaseShape
    {
        internal ShapeVerticalScrollShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// Follows the same sequence as the banded shape: a bounds brush, five parts from GetPath,
        /// fills, strokes and then text. Here parts 0, 1 and 3 take the normal fill, while 2 and 4
        /// take the shadow brush.
        /// </summary>
        internal override void DrawShapeGraph()
        {
            float posX = _shape.X;
            float posY = _shape.Y;
            float wid = _shape.Width;
            float hei = _shape.Height;
            RectangleF rect = new RectangleF(posX, posY, wid, hei);
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rect);
            Brush fillBrush = UtilShape2007.GetFillBrush(_shape.Fill, path);
            // The second brush is built from the same fill over the bounds rectangle, with extra
            // arguments, and is used only for the shaded parts.
            Brush shadowFillBrush = UtilShape2007.GetFillBrush(_shape.Fill, rect, 0.8f, 0);
            GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);

            // Every part depends on LineDrawType inside GetPath; with an unhandled value, all five
            // paths are empty and nothing is drawn or stroked.
            GraphicsPath midPath = GetPath(posX, posY, wid, hei, 0);

            GraphicsPath upperhPath = GetPath(posX, posY, wid, hei, 1);

            GraphicsPath lowerlhPath = GetPath(posX, posY, wid, hei, 2);

            GraphicsPath upperrhPath = GetPath(posX, posY, wid, hei, 3);

            GraphicsPath lowerrhPath = GetPath(posX, posY, wid, hei, 4);
            // Fills come before all strokes so that outlines stay on top.
            if (!_shape.Fill.IsNoFill)
            {
                _graphics.FillPath(fillBrush, midPath);
                _graphics.FillPath(fillBrush, upperhPath);
                _graphics.FillPath(fillBrush, upperrhPath);

                //Shadow
                _graphics.FillPath(shadowFillBrush, lowerlhPath);
                _graphics.FillPath(shadowFillBrush, lowerrhPath);
            }
            if (!_shape.Line.IsNoLine)
            {
                _graphics.DrawPath(pen, midPath);
                _graphics.DrawPath(pen, upperhPath);
                _graphics.DrawPath(pen, lowerlhPath);
                _graphics.DrawPath(pen, upperrhPath);
                _graphics.DrawPath(pen, lowerrhPath);
            }
           
            DrawText();
        }
        /// <summary>
        /// Starts from the original bounds, shrinks them for the line and the text offset, enforces
        /// a minimum height of one font line, then insets by the roll size before drawing.
        /// </summary>
        internal override void DrawText()
        {
            RectangleF rectText = _shape.OriginalRect;
            if (!_shape.Line.IsNoLine)
            {
                // Half the line weight is removed on each side; a weight of 2 pulls each edge in
                // by 1.
                rectText.Inflate(-_shape.Line.Weight / 2, -_shape.Line.Weight / 2);
            }
            // Left or Top alignment moves the left edge right by the offset, Bottom or Right trims
            // the width, and any other alignment leaves the rectangle as is.
            float w = UtilShape2007.GetTextOffSetWidth(_shape.Font);
            if (_shape.TextHorizontalAlignment == TextAlignmentType.Left || _shape.TextHorizontalAlignment == TextAlignmentType.Top)
                rectText.X += w;
            else if (_shape.TextHorizontalAlignment == TextAlignmentType.Bottom || _shape.TextHorizontalAlignment == TextAlignmentType.Right)
                rectText.Width -= w;

            int fontHeight = _shape.Font.Height;
            // A rectangle shorter than the font grows around its centre. With height 10 and font
            // height 16, expand is 3, so Y moves up 3 and the height becomes 16.
            if (rectText.Height < fontHeight)
            {
                float expand = (fontHeight - rectText.Height) / 2;
                rectText = new RectangleF(rectText.X, rectText.Y - expand, rectText.Width, fontHeight);
            }
            // Text that is only a single newline draws nothing.
            if (_shape.Text.Equals("\n"))
            { }
            else
            {
                // mB uses the same formula as B in GetPath, scaled by the smaller of width and
                // height, so the text clears the rolls drawn there.
                float mB = 0;
                if (_shape.Geometry != null)
                {
                    if (_shape.Geometry.AdjustValues.Count > 0)
                    {
                        mB = Convert.ToSingle(_shape.Geometry.AdjustValues[0]) * (_shape.Width > _shape.Height ? _shape.Height : _shape.Width) / Proportion;
                    }
                    else
                    {
                        mB = 13630 * (_shape.Width > _shape.Height ? _shape.Height : _shape.Width) / Proportion;
                    }
                }
                else
                {
                    mB = 13630 * (_shape.Width > _shape.Height ? _shape.Height : _shape.Width) / Proportion;
                }
                // The horizontal inset is mB + 5 per side and the vertical inset is mB per side.
                // With mB 10 on 200×100, X moves 15, width becomes 170, Y moves 10 and height
                // becomes 80.
                rectText.X = rectText.X + mB + 5f;
                rectText.Width = rectText.Width - 2 * (mB + 5f);
                rectText.Y = rectText.Y + mB;
                rectText.Height = rectText.Height - 2 * mB;
                UtilShape2007.DrawText(_graphics, this._shape, rectText, _shape.Text,
                    _shape.TextOrientation, _shape.Font, _shape.FontColor,
                    _shape.TextHorizontalAlignment, _shape.TextVerticalAlignment, _shape.TextDirection);
            }
        }

        /// <summary>
        /// Builds one part chosen by sign (0 to 3, with any other value giving the last part) for
        /// the layout picked by LineDrawType; values outside 1–4 match no case and return an empty
        /// path. The roll size B is computed from _shape's size, not from the width and height
        /// arguments.
        /// </summary>
        private GraphicsPath GetPath(float startX, float startY, float width, float height, int sign)
        {
            GraphicsPath path = new GraphicsPath();
            float B = 0;
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 0)
                {
                    B = Convert.ToSingle(_shape.Geometry.AdjustValues[0]) * (_shape.Width > _shape.Height ? _shape.Height : _shape.Width) / Proportion;
                }
                else
                {
                    B = 13630 * (_shape.Width > _shape.Height ? _shape.Height : _shape.Width) / Proportion;
                }
            }
            else
            {
                B = 13630 * (_shape.Width > _shape.Height ? _shape.Height : _shape.Width) / Proportion;
            }
            // The roll size is used for both the width and the height of each arc box, so every
            // roll arc is circular.
            float A = B;
            switch (_shape.LineDrawType)
            {
                // In layout 1, roll offsets are measured from the left and top edges.
                case 1:
                    if (sign == 0)
                    {
                        path.AddArc(startX + A, startY, A, A, 0, -180);
                        path.AddLine(startX + A, startY + A / 2, startX + A, startY + height - A / 2);
                        path.AddArc(startX, startY + height - A, A, A, 0, 90);

                        path.StartFigure();
                        path.AddLine(startX + A / 2, startY + height, startX + width - 1.5f * A, startY + height);
                        path.AddArc(startX + width - 2 * A, startY + height - A, A, A, 90, -90);
                        path.AddLine(startX + width - A, startY + height - A / 2, startX + width - A, startY + A);
                        // The inner curl is a half-size arc. With A = 20, its box is 10×10 at x +
                        // 25, y + 10.
                        path.AddArc(startX + 1.25f * A, startY + A / 2, (float)(0.5 * A), (float)(0.5 * A), 90, 180);
                        path.AddLine(startX + 1.5f * A, startY + A / 2, startX + 2 * A, startY + A / 2);
                    }
                    else if (sign == 1)
                    {
                        // This is the top roll: an arc and, as a separate figure, the strip along
                        // the top edge with its right-hand end arc.
                        path.AddArc(startX + A, startY, A, A, -90, 180);

                        path.StartFigure();
                        path.AddLine(startX + 1.5f * A, startY + A, startX + width - A / 2, startY + A);
                        path.AddArc(startX + width - A, startY, A, A, 90, -180);
                        path.AddLine(startX + width - A / 2, startY, startX + 1.5f * A, startY);
                    }
                    else if (sign == 2)
                    {
                        // A closed piece made from a quarter arc and the inner curl, joined by the
                        // implicit line between them.
                        path.AddArc(startX + A, startY, A, A, 0, 90);
                        path.AddArc(startX + 1.25f * A, startY + A / 2, (float)(0.5 * A), (float)(0.5 * A), 90, 180);
                        path.CloseFigure();
                    }
                    else if (sign == 3)
                    {
                        // This is the bottom-left small curl plus an open figure of three straight
                        // lines outlining its square.
                        path.AddArc(startX + 0.25f * A, startY + height - A, (float)(0.5 * A), (float)(0.5 * A), -90, 180);

                        path.StartFigure();
                        path.AddLine(startX + A / 2, startY + height - A / 2, startX + A, startY + height - A / 2);
                        path.AddLine(startX + A, startY + height - A / 2, startX + A, startY + height - A);
                        path.AddLine(startX + A, startY + height - A, startX + A / 2, startY + height - A);
                    }
                    else
                    {
                        // Any sign other than 0–3 builds this curl and its circular arc.
                        path.AddArc(startX + 0.25f * A, startY + height - A, (float)(0.5 * A), (float)(0.5 * A), 90, -180);

                        path.StartFigure();
                        path.AddArc(startX, startY + height - A, A, A, -90, -270);
                        path.AddLine(startX + A, startY + height - A / 2, startX + A / 2, startY + height - A / 2);
                    }
                    break;
                // Layout 2 uses the same parts as layout 1, but vertical offsets are measured from
                // the bottom edge (startY + height - A) instead of the top.
                case 2:
                    if (sign == 0)
                    {
                        path.AddArc(startX + A, startY + height - A, A, A, 0, 180);
                        path.AddLine(startX + A, startY + height - A / 2, startX + A, startY + A / 2);
                        path.AddArc(startX, startY, A, A, 0, -90);

                        path.StartFigure();
                        path.AddLine(startX + A / 2, startY, startX + width - 1.5f * A, startY);
                        path.AddArc(startX + width - 2 * A, startY, A, A, 270, 90);
                        path.AddLine(startX + width - A, startY + A / 2, startX + width - A, startY + height - A);
                        path.AddArc(startX + 1.25f * A, startY + height - A, (float)(0.5 * A), (float)(0.5 * A), 270, -180);
                        path.AddLine(startX + 1.5f * A, startY + height - A / 2, startX + 2 * A, startY + height - A / 2);
                    }
                    else if (sign == 1)
                    {
                        path.AddArc(startX + A, startY + height - A, A, A, 270, 180);

                        path.StartFigure();
                        path.AddLine(startX + 1.5f * A, startY + height, startX + width - A / 2, startY + height);
                        path.AddArc(startX + width - A, startY + height - A, A, A, 90, -180);
                        path.AddLine(startX + width - A / 2, startY + height - A, startX + 1.5f * A, startY + height - A);
                    }
                    else if (sign == 2)
                    {
                        path.AddArc(startX + A, startY + height - A, A, A, 0, -90);
                        path.AddArc(startX + 1.25f * A, startY + height - A, (float)(0.5 * A), (float)(0.5 * A), 270, -180);
                        path.CloseFigure();
                    }
                    else if (sign == 3)
                    {
                        path.AddArc(startX + 0.25f * A, startY + A / 2, (float)(0.5 * A), (float)(0.5 * A), 270, 180);

                        path.StartFigure();
                        path.AddLine(startX + A / 2, startY + A, startX + A, startY + A);
                        path.AddLine(startX + A, startY + A, startX + A, startY + A / 2);
                        path.AddLine(startX + A, startY + A / 2, startX + A / 2, startY + A / 2);
                    }
                    else
                    {
                        path.AddArc(startX + 0.25f * A, startY + A / 2, (float)(0.5 * A), (float)(0.5 * A), 270, 180);

                        path.StartFigure();
                        path.AddArc(startX, startY, A, A, 90, 270);
                        path.AddLine(startX + A, startY + A / 2, startX + A / 2, startY + A / 2);
                    }
                    break;
                // Layout 4 measures horizontal offsets from the right edge (startX + width - A)
                // instead of the left.
                case 4:
                    if (sign == 0)
                    {
                        path.AddArc(startX + width - 2 * A, startY, A, A, 180, 180);
                        path.AddLine(startX + width - A, startY + A / 2, startX + width - A, startY + height - A / 2);
                        path.AddArc(startX + width - A, startY + height - A, A, A,  180,-90);

                        path.StartFigure();
                        path.AddLine(startX + width - A / 2, startY + height, startX + 1.5f * A, startY + height);
                        path.AddArc(startX + A, startY + height - A, A, A, 90, 90);
                        path.AddLine(startX + A, startY + height - A / 2, startX + A, startY + A);
                        path.AddArc(startX + width - 1.75f * A, startY + A / 2, (float)(0.5 * A), (float)(0.5 * A), 90, -180);
                        path.AddLine(startX + width - 1.5f * A, startY + A / 2, startX + width - 2 * A, startY + A / 2);
                    }
                    else if (sign == 1)
                    {
                        path.AddLine(startX + width - 1.5f * A, startY, startX + A / 2, startY);
                        path.AddArc(startX, startY, A, A, 270, -180);
                        path.AddLine(startX + A / 2, startY + A, startX + width - 1.5f * A, startY + A);

                        path.StartFigure();
                        path.AddArc(startX + width - 2 * A, startY, A, A, 90, 180);
                    }
                    else if (sign == 2)
                    {
                        path.AddArc(startX + width - 2 * A, startY, A, A, 180, -90);
                        path.AddArc(startX + width - 1.75f * A, startY + A / 2, (float)(0.5 * A), (float)(0.5 * A), 90, -180);
                        path.CloseFigure();
                    }
                    else if (sign == 3)
                    {
                        path.AddArc(startX + width - 0.75f * A, startY + height - A, (float)(0.5 * A), (float)(0.5 * A), 90, 180);

                        path.StartFigure();
                        path.AddLine(startX + width - A / 2, startY + height - A, startX + width - A, startY + height - A);
                        path.AddLine(startX + width - A, startY + height - A / 2, startX + width - A / 2, startY + height - A / 2);
                    }
                    else
                    {
                        path.AddArc(startX + width - 0.75f * A, startY + height - A, (float)(0.5 * A), (float)(0.5 * A), 90, 180);
                        path.AddArc(startX + width - A, startY + height - A, A, A, 270, 270);

                        path.StartFigure();
                        path.AddLine(startX + width - A, startY + height - A / 2, startX + width - A / 2, startY + height - A / 2);
                    }
                    break;
                // Layout 3 measures offsets from both the right and the bottom edges.
                case 3:
                    if (sign == 0)
                    {
                        path.AddArc(startX + width - 2 * A, startY + height - A, A, A, 180, -180);
                        path.AddLine(startX + width - A, startY + height - A / 2, startX + width - A, startY + A / 2);
                        path.AddArc(startX + width - A, startY, A, A, 180, 90);

                        path.StartFigure();
                        path.AddLine(startX + width - A / 2 , startY, startX + 1.5f * A, startY);
                        path.AddArc(startX + A, startY, A, A, 270, -90);
                        path.AddLine(startX + A, startY + A / 2, startX + A, startY + height - A);
                        path.AddLine(startX + A, startY + height - A, startX + width - 1.5f * A, startY + height - A);
                        path.AddArc(startX + width - 1.75f * A, startY + height - A, (float)(0.5 * A), (float)(0.5 * A), 270, 180);
                        path.AddLine(startX + width - 1.5f * A, startY + height - A / 2, startX + width - 2 * A, startY + height - A / 2);
                    }
                    else if (sign == 1)
                    {
                        path.AddLine(startX + width - 1.5f * A, startY + height - A, startX + A / 2, startY + height - A);
                        path.AddArc(startX, startY + height - A, A, A, 270, -180);
                        path.AddLine(startX + A / 2, startY + height, startX + width - 1.5f * A, startY + height);

                        path.StartFigure();
                        path.AddArc(startX + width - 2 * A, startY + height - A, A, A, 90, 180);
                    }
                    else if (sign == 2)
                    {
                        path.AddArc(startX + width - 2 * A, startY + height - A, A, A, 270, -90);
                        path.AddArc(startX + width - 1.75f * A, startY + height - A, (float)(0.5 * A), (float)(0.5 * A), 90, -180);
                        path.CloseFigure();
                    }
                    else if (sign == 3)
                    {
                        path.AddArc(startX + width - 0.75f * A, startY + A / 2, (float)(0.5 * A), (float)(0.5 * A), 270, -180);

                        path.StartFigure();
                        path.AddLine(startX + width - A / 2, startY + A, startX + width - A, startY + A);
                        path.AddLine(startX + width - A, startY + A, startX + width - A, startY + A / 2);
                        path.AddLine(startX + width - A, startY + A / 2, startX + width - A / 2, startY + A / 2);
                    }
                    else
                    {
                        path.AddArc(startX + width - 0.75f * A, startY + A / 2, (float)(0.5 * A), (float)(0.5 * A), 270, -180);
                        path.AddArc(startX + width - A, startY, A, A, 90, -270);
                        path.AddLine(startX + width - A, startY + A / 2, startX + width - A / 2, startY + A / 2);
                        path.StartFigure();
                    }
                    break;
            }

            // Returns an empty path when LineDrawType matched no case.
            return path;
        }

        /// <summary>
        /// Returns the top, left, bottom and right midpoints, with the side points pulled in by b.
        /// r = (0,0,200,100) with no adjust values gives b = 13.63 and points (100,0), (13.63,50),
        /// (100,100), (186.37,50).
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r, Geometry geometry)
        {
            float wid = r.Width;
            float hei = r.Height;

            float tlX = r.X;
            float tlY = r.Y;
            float brX = r.X + wid;
            float brY = r.Y + hei;

            float cX = tlX + wid / 2;
            float cY = tlY + hei / 2;

            float minhw = Math.Min(wid, hei);
            // The default and the adjust value are both fractions of the smaller side, applied
            // directly without Proportion.
            float b = minhw * 0.1363f;//default
            if (geometry != null && geometry.ShapeAdjustValues.Count > 0)
            {
                b = (float)(minhw * geometry.ShapeAdjustValues[0].Value);
            }
            PointF[] points = new PointF[4];
            points[0] = new PointF(cX, tlY);
            points[1] = new PointF(tlX + b, cY);
            points[2] = new PointF(cX, brY);
            points[3] = new PointF(brX - b, cY);
            return points;
        }

    }

    /// <summary>
    /// WaveShape2007
    /// </summary>
    internal class ShapeWaveShape2007 : BaseShape
    {
        internal ShapeWaveShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {

        }

        /// <summary>
        /// b is the wave height, taken from the shape height. c is the horizontal shift, which is 0
        /// when there are fewer than two adjust values.
        /// </summary>
        internal override RectangleF TextRect(RectangleF rectText)
        {
            // Sizes come from OriginalRect, while the offsets are applied to the rectangle passed
            // in, so the caller's rectangle should have the same size.
            float wid = _shape.OriginalRect.Width;
            float hi = _shape.OriginalRect.Height;
            float b = 0;
            float c = 0;
            if (_shape.Geometry!= null) 
            {
                if (_shape.Geometry.AdjustValues.Count > 1)
                {
                    b = Convert.ToSingle(_shape.Geometry.AdjustValues[0]) * hi / Proportion;
                    c = Convert.ToSingle(_shape.Geometry.AdjustValues[1]) * wid / Proportion;
                }
                else
                {
                    b = 12500 * hi / Proportion;
                    c = 0 * wid / Proportion;
                }
            }
            else
            {
                b = 12500 * hi / Proportion;
                c = 0 * wid / Proportion;
            }

            // The left inset is 2c plus the line weight, and removing 4c plus twice the weight
            // from the width makes the right inset equal. With c = 0 and weight 2, X moves 2 and
            // the width shrinks by 4.
            rectText.X += 2 * c + this._shape.Line.Weight;
            rectText.Width -= 4 * c + 2 * this._shape.Line.Weight;
            rectText.Y += 2 * b + this._shape.Line.Weight;
            rectText.Height -= 4 * b + 2 * this._shape.Line.Weight;
            return rectText;
        }

        /// <summary>
        /// The rectangle argument is not used; the outline is always built from the shape's own
        /// position and size.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float posX = this._shape.X;
            float posY = this._shape.Y;
            float wid = this._shape.Width;
            float hei = this._shape.Height;
            return GetPath(posX, posY, wid, hei);
        }
        /// <summary>
        /// Builds one closed figure: a top wave left to right, a bottom wave right to left, and the
        /// straight sides joining them.
        /// </summary>
        private GraphicsPath GetPath(float startX,float startY,float width,float height)
        {
            GraphicsPath path=new GraphicsPath();
            float b = 0;
            float c = 0;
            if (_shape.Geometry!= null) 
            {
                if (_shape.Geometry.AdjustValues.Count > 1)
                {
                    b = Convert.ToSingle(_shape.Geometry.AdjustValues[0]) * height / Proportion;
                    c = Convert.ToSingle(_shape.Geometry.AdjustValues[1]) * width / Proportion;
                }
                else
                {
                    b = 12500 * height / Proportion;
                    c = 0 * width / Proportion;
                }
            }
            else
            {
                b = 12500 * height / Proportion;
                c = 0 * width / Proportion;
            }

            // w is the span of each wave once the shift is taken off. With width 200 and c = 10, w
            // = 180.
            float w = width - 2 * Math.Abs(c);
            // True when exactly one axis is flipped; with both or neither flipped, the outline is
            // left as built.
            bool mirrored = _shape.IsHorizonalFlipped != _shape.IsVerticalFlipped;
            {
                // A non-negative shift keeps the top wave on the left and starts the bottom wave
                // 2|c| in; a negative shift swaps which wave is moved in.
                if (c >= 0)
                {
                    // The control points sit at y - 2b and y + 4b, one on each side of the
                    // endpoints' line, so the curve rises and then falls once.
                    path.AddBezier(startX,
                                  startY + b,
                                  startX + w / 2,
                                  startY - 2 * b,
                                  startX + 1 * w / 2,
                                  startY + 4 * b,
                                  startX + w,
                                  startY + b);
                    // Adding a second Bezier to the same figure makes GraphicsPath join it with a
                    // straight line, which forms the right side; CloseFigure then forms the left
                    // side.
                    path.AddBezier(startX + width,
                           startY + height - b,
                           startX + 2 * Math.Abs(c) + 1 * w / 2,
                           startY + height + 2 * b,
                           startX + 2 * Math.Abs(c) + w / 2,
                           startY + height - 4 * b,
                           startX + 2 * Math.Abs(c),
                           startY + height - b);
                    path.CloseFigure();
                }
                else
                {
                    path.AddBezier(startX + 2 * Math.Abs(c),
                                   startY + b,
                                   startX + 2 * Math.Abs(c) + w / 2,
                                   startY - 2 * b,
                                   startX + 2 * Math.Abs(c) + w / 2,
                                   startY + 4 * b,
                                   startX + width,
                                   startY + b);
                    path.AddBezier(startX + w,
                                   startY + height - b,
                                   startX + w / 2,
                                   startY + height + 2 * b,
                                   startX + w / 2,
                                   startY + height - 4 * b,
                                   startX,
                                   startY + height - b);
                    path.CloseFigure();
                }
            }
            // The outline is point-symmetric, so a flip on one axis is drawn as a left-right mirror.
            if (mirrored)
            {
                // The matrix maps x to 2 × startX + width - x. With startX 10 and width 200, x =
                // 10 becomes 210 and x = 210 becomes 10, while y is unchanged.
                using (Matrix mirror = new Matrix(-1, 0, 0, 1, 2 * startX + width, 0))
                {
                    path.Transform(mirror);
                }
            }
            return path;
        }
        /// <summary>
        /// The points lie on the top and bottom waves and at the middle of each side, each moved by
        /// the shift. With no adjust values, r = (0,0,200,80) gives (100,10), (0,40), (100,70) and
        /// (200,40). Adjust values are used only when index 1 exists.
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r, Geometry geometry)
        {
            float wid = r.Width;
            float hei = r.Height;

            float tlX = r.X;
            float tlY = r.Y;
            float brX = r.X + wid;
            float brY = r.Y + hei;

            float cX = tlX + wid / 2;
            float cY = tlY + hei / 2;

            float b = hei * 0.125f;
            float xOffset = 0.0f;
            if (geometry != null && geometry.ShapeAdjustValues.Count > 1)
            {
                // The adjust values are direct fractions of height and width here, not divided by
                // Proportion as in GetPath.
                b = (float)(hei * geometry.ShapeAdjustValues[0].Value);
                xOffset = (float)(wid * geometry.ShapeAdjustValues[1].Value);
            }
            PointF[] points = new PointF[4];
            points[0] = new PointF(cX - xOffset, tlY+ b);
            points[1] = new PointF(tlX + xOffset, cY);
            points[2] = new PointF(cX + xOffset, brY- b);
            points[3] = new PointF(brX- xOffset, cY);
            return points;

        }

    }


    /// <summary>
    /// TextPlainTextShape2007
    /// </summary>
    internal class ShapeTextPlainTextShape2007 : BaseShape
    {
        internal ShapeTextPlainTextShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// Draws the text itself as outlined glyphs. It sets anti-aliasing inside a saved graphics
        /// state, configures the outline and optional shadow, measures the text, fills it with a
        /// brush sized to the measured box, and then restores the state.
        /// </summary>
        internal override void DrawShapeGraph()
        {
            AbstractGraphics G = this._graphics;
            // This state is restored at the end, so the anti-alias setting does not carry over to
            // later drawing.
            System.Drawing.Drawing2D.GraphicsState currentState = this._graphics.Save();
            G.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
            ShapeShadowStyle shadow = this._shape.ShadowStyle;
            ShapeTextEffectFormat textEffectFormat = this._shape.TextEffectFormat;
            // Only italic is taken from the effect format; otherwise the style stays Regular.
            System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
            if ((textEffectFormat.FontItalic))
            {
                fontStyle = System.Drawing.FontStyle.Italic;
            }
            // Opacity scales to 0–255 and is truncated, so 0.5 gives 127.
            int alpha = (int)(255.0 * shadow.Opacity);
            // The extrusion size is the horizontal offset minus the origin, truncated to a whole
            // number of points.
            int offsetSize = (int)(shadow.OffsetXPt - shadow.OriginXPt);
            OutlineText textEx = new OutlineText();
            System.Drawing.Color lineColor = this._shape.Line.ForeColor;
            // A zero line weight keeps the colour but makes it fully transparent, so no outline
            // shows.
            if ((this._shape.Line.Weight == 0))
            {
                lineColor = System.Drawing.Color.FromArgb(0, lineColor);
            }
            // The outline first uses the plain fill colour; it is replaced below by a brush once
            // the text size is known.
            textEx.TextOutline(this._shape.Fill.FillColor, lineColor, (int)(this._shape.Line.Weight));
            if ((shadow.HasShadow))
            {
                textEx.EnableShadow(true);
                textEx.SetNullShadow();
                // The shadow colour keeps the fore colour's RGB values with the computed alpha,
                // and the offsets are truncated to integers.
                textEx.Extrude(System.Drawing.Color.FromArgb(alpha, shadow.ForeColor.R, shadow.ForeColor.G, shadow.ForeColor.B), offsetSize, new System.Drawing.Point((int)shadow.OffsetXPt, (int)shadow.OffsetYPt));
            }
            else
            {
                textEx.EnableShadow(false);
            }
            // This font is used only to obtain a family from its name.
            System.Drawing.Font myFont = new System.Drawing.Font(textEffectFormat.FontName, (float)textEffectFormat.FontSize);
            System.Drawing.FontFamily familyName = new System.Drawing.FontFamily(myFont.Name);
            System.Drawing.StringFormat format = new System.Drawing.StringFormat();
            float realWitdh = 0f;
            float realHeight = 0f;
            // The size (FontSize + 12) and the origin (-10, 0) here must match the DrawString call
            // below, so that the measured box fits the drawn text.
            bool getConds = textEx.MeasureString(
                G, familyName, fontStyle, (float)(textEffectFormat.FontSize + 12),
                textEffectFormat.Text, new System.Drawing.Point(-10, 0), format, ref realWitdh, ref realHeight);
            // When measuring fails, nothing is drawn, but the state is still restored and the
            // objects are disposed below.
            if (getConds)
            {
                // The brush bounds are the measured text box at the origin, so a gradient spans
                // the whole text.
                System.Drawing.RectangleF rect = new System.Drawing.RectangleF(0, 0, realWitdh, realHeight);
                System.Drawing.Drawing2D.GraphicsPath textPath = new System.Drawing.Drawing2D.GraphicsPath();
                textPath.AddRectangle(rect);
                System.Drawing.Brush fillBrush = Rendering.UtilShape2007.GetFillBrush(this._shape.Fill, textPath);

                textEx.TextOutline(fillBrush, lineColor, (int)(this._shape.Line.Weight));
                textEx.DrawString(G, familyName, fontStyle, (float)(textEffectFormat.FontSize + 12), textEffectFormat.Text,
                    new System.Drawing.Point(-10, 0), format);
                // The brush and path are disposed only after DrawString has used them.
                fillBrush.Dispose();
                textPath.Dispose();
            }
            // The state is restored before the font objects are disposed, with the same order on
            // both the success and failure paths.
            this._graphics.Restore(currentState);
            format.Dispose();
            familyName.Dispose();
            myFont.Dispose();
        }
    }
}
