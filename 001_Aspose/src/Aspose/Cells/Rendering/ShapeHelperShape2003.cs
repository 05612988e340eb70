/*
 * Paints legacy drawing objects and form controls described by a ShapeShape2003 onto an
 * AbstractGraphics surface. Text boxes, lines, rectangles, ovals, labels, group boxes, buttons,
 * check and radio buttons, list and combo boxes, comments, scroll bars, spinners, pictures, OLE
 * previews and dialog frames are drawn here, with pens and brushes from UtilShape2003 and text
 * placed through UtilShape2003.DrawText. Most remaining Draw methods pass the shape to a per-shape
 * class and call its DrawShapeGraph. CalcTransform supplies the flip-and-rotate matrix, and
 * DrawRectangleBase the shared fill and border. Several routines change arrowhead styles, flip
 * flags, transforms or clips while drawing, so their restore steps must stay paired with those
 * changes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Aspose.Cells.Drawing;
using Aspose.Cells;
using Aspose.Cells.Internal.Rendering;
using System.Drawing.Imaging;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Holds only static drawing routines and no fields, so each call receives the target graphics
    /// and the shape to draw; nothing carries over between calls except what a routine writes back
    /// onto the shape, such as StartPoint and EndPoint in DrawLine.
    /// </summary>
    internal struct ShapeHelperShape2003
    {
        /// <summary>
        /// Draws a text box in three stages. It sets up the shape's flip and rotation on g, paints
        /// fill and border through DrawRectangleBase, then shrinks ActualRect by the border, the
        /// font padding and the margins and hands the result to UtilShape2003.DrawText. The
        /// transform is multiplied into g and is not undone here, so a caller that wants later
        /// drawing unaffected must save and restore the graphics state around this call.
        /// </summary>
        internal static void DrawTextBox(AbstractGraphics g, ShapeShape2003 shape)
        {
            // Inside a group, the horizontal flip flag is recomputed from the group's own
            // horizontal flip and the shape's vertical flip before the matrix is built. The
            // shape's stored flag is only borrowed for the CalcTransform call.
            if (shape.IsInGroup)
            {
                bool isHorizonalFlipped = shape.IsHorizonalFlipped;

                // Example: a group that is not flipped holding a shape flipped vertically sets
                // both flags true. CalcTransform then mirrors on both axes and, because the flags
                // now agree, rotates by +Rotation instead of -Rotation. When neither condition
                // holds, the flag keeps its stored value.
                if ((!((GroupShape)shape.SourceShape.m_ShapeParent).IsFlippedHorizontally) && shape.IsVerticalFlipped)
                {
                    shape.IsHorizonalFlipped = true;
                }
                else if (((GroupShape)shape.SourceShape.m_ShapeParent).IsFlippedHorizontally && !shape.IsVerticalFlipped)
                {
                    shape.IsHorizonalFlipped = true;
                }

                Matrix m = ShapeHelperShape2003.CalcTransform(shape);

                g.MultiplyTransform(m);
                // Puts the stored flag back so that later readers of the shape see the value it
                // was loaded with rather than the one borrowed for the matrix.
                shape.IsHorizonalFlipped = isHorizonalFlipped;

            }
            else
            {
                // Outside a group, CalcTransform is used only when Rotation is non-zero, so an
                // unrotated standalone text box is drawn without its flip flags being applied.
                if (shape.Rotation != 0)
                {
                    Matrix m = ShapeHelperShape2003.CalcTransform(shape);
                    g.MultiplyTransform(m);
                }
            }

            // Fill and border are painted after the transform is in place, so they rotate and flip
            // together with the text.
            DrawRectangleBase(g, shape);

            // The text area starts from ActualRect, whereas DrawRectangle starts from
            // OriginalRect.
            RectangleF textRect = shape.ActualRect;
            if (!shape.Line.IsNoLine)
            {
                // Negative inflation pulls each edge in by half the border weight so the text
                // keeps clear of the stroke. A weight of 2 moves X and Y in by 1 and makes width
                // and height 2 smaller.
                textRect.Inflate(-shape.Line.Weight / 2, -shape.Line.Weight / 2);
            }

            // The extra padding depends only on the font size. It is added on the left for
            // left-aligned text with no left margin, and taken off the width for vertical text.
            float offSet = UtilShape2003.GetTextOffSetWidth(shape.Font.Size);

            if (shape.TextHorizontalAlignment == TextAlignmentType.Left)
            {
                // The cast truncates, so any left margin below 1 counts as none: 0.7 becomes 0 and
                // the padding is still added, while 1.2 becomes 1 and the padding is skipped.
                if ((int)shape.TextFrame.LeftMargin == 0)
                {
                    textRect.X += offSet;
                }
            }
            // vertical text
            if (shape.TextOrientation == TextOrientationType.TopToBottom)
            {
                textRect.Width -= offSet;
            }



            // Margins are applied after the padding. For horizontal text the top margin only moves
            // Y and does not shorten the height. The TopToBottom branch takes the left margin off
            // the width a second time and also removes the top margin from the height. Example,
            // ignoring padding, for a 100 by 50 area with margins 5, 3, 5, 3: horizontal text
            // gives X+5, Y+3, width 90 and height 47; vertical text gives width 85 and height 44.
            textRect.X += (float)shape.TextFrame.LeftMargin;
            textRect.Width -= (float)shape.TextFrame.LeftMargin;
            textRect.Y += (float)shape.TextFrame.TopMargin;
            if (shape.TextOrientation == TextOrientationType.TopToBottom)
            {
                textRect.Width -= (float)shape.TextFrame.LeftMargin;
                textRect.Height -= (float)shape.TextFrame.TopMargin;
            }
            textRect.Width -= (float)shape.TextFrame.RightMargin;
            textRect.Height -= (float)shape.TextFrame.BottomMargin;

            // A text area shorter than one line of the font is grown to exactly the font height
            // while keeping its vertical centre. Height 10 with font height 16 gives n = 3, so Y
            // moves up 3 and the height becomes 16. The same guard appears in DrawRectangle,
            // DrawOval and DrawLabel, so at least one line can always be laid out.
            int fontheight = shape.Font.Height;
            if (textRect.Height < fontheight)
            {
                float n = (fontheight - textRect.Height) / 2;
                textRect = new RectangleF(textRect.X, textRect.Y - n, textRect.Width, fontheight);
            }

            // Text is drawn last, over the fill and border, using the shape's own orientation,
            // font, colour and both alignments.
            UtilShape2003.DrawText(g, shape, textRect, shape.Text,
                shape.TextOrientation, shape.Font, shape.FontColor, shape.TextHorizontalAlignment, shape.TextVerticalAlignment);

        }

        /// <summary>
        /// Draws a straight line shape inside its frame. A zero width gives a vertical stroke, a
        /// zero height a horizontal one, and anything else a diagonal between two opposite corners;
        /// LineDrawType picks the corners and the direction. Ends carrying an open arrowhead are
        /// pulled back along the line by 0.6 times the line weight. Nothing is drawn when the line
        /// is hidden.
        /// </summary>
        private static void DrawLine(AbstractGraphics g, ShapeShape2003 shape)
        {
            if (!shape.Line.IsNoLine)
            {
                GarmenixPen pen = UtilShape2003.GetPen(shape.Line);
                double headOffSet;
                double tailOffSet;
                PointF p1, p2;
                double lineWeight = shape.Line.Weight;


                // Pull-back for the start of the stroke. Only ArrowOpen gives a non-zero value;
                // weight 5, for example, gives about 3 units. Arrow, ArrowStealth, ArrowOval and
                // ArrowDiamond explicitly keep 0, and any style not listed falls through with the
                // preset 0.
                headOffSet = 0;
                switch (shape.Line.BeginheadStyle)
                {
                    case ArrowheadStyleType.Arrow:
                    case ArrowheadStyleType.ArrowStealth:
                        headOffSet = 0;
                        break;
                    case ArrowheadStyleType.ArrowOpen:
                        headOffSet = lineWeight * 0.6f;
                        break;
                    case ArrowheadStyleType.ArrowOval:
                        headOffSet = 0;
                        break;
                    case ArrowheadStyleType.ArrowDiamond:
                        headOffSet = 0;
                        break;
                }

                // The end of the stroke follows the same rule for its own arrowhead, so the two
                // ends are shortened independently.
                tailOffSet = 0;
                switch (shape.Line.EndheadStyle)
                {
                    case ArrowheadStyleType.Arrow:
                    case ArrowheadStyleType.ArrowStealth:
                        tailOffSet = 0;
                        break;
                    case ArrowheadStyleType.ArrowOpen:
                        tailOffSet = lineWeight * 0.6f;
                        break;
                    case ArrowheadStyleType.ArrowOval:
                        tailOffSet = 0;
                        break;
                    case ArrowheadStyleType.ArrowDiamond:
                        tailOffSet = 0;
                        break;
                }

                // Zero width: the stroke runs from (X, Y) down to OriginalRect.Bottom.
                // LineDrawType 1 or 4 draws top to bottom with the head offset at the top. Any
                // other value swaps the roles, so p2 at the bottom becomes the start and carries
                // the head offset. StartPoint and EndPoint are not updated in this branch.
                if (shape.Width == 0)
                {
                    p1 = new PointF(shape.X, shape.Y);
                    p2 = new PointF(shape.X, shape.OriginalRect.Bottom);
                    if (shape.LineDrawType == 1 || shape.LineDrawType == 4)
                    {

                        p1.Y += (float)headOffSet;
                        p2.Y -= (float)tailOffSet;
                        g.DrawLine(pen, p1, p2);
                    }
                    else
                    {
                        p2.Y -= (float)headOffSet;
                        p1.Y += (float)tailOffSet;
                        g.DrawLine(pen, p2, p1);
                    }
                }
                else if (shape.Height == 0)
                {

                    // Zero height works the same way horizontally: types 1 and 2 draw left to
                    // right, and every other type draws right to left.
                    p1 = new PointF(shape.X, shape.Y);
                    p2 = new PointF(shape.X + shape.Width, shape.Y);
                    if (shape.LineDrawType == 1 || shape.LineDrawType == 2)
                    {
                        p1.X += (float)headOffSet;
                        p2.X -= (float)tailOffSet;
                        g.DrawLine(pen, p1, p2);
                    }
                    else
                    {
                        p2.X -= (float)headOffSet;
                        p1.X += (float)tailOffSet;
                        g.DrawLine(pen, p2, p1);
                    }


                }
                else
                {
                    // For a diagonal, each pull-back is split into X and Y parts along the line's
                    // direction. Example: width 30 and height 40 give length 50, so a head offset
                    // of 3 becomes 1.8 in X and 2.4 in Y.
                    double length = Math.Sqrt(Math.Pow(shape.Width, 2) + Math.Pow(shape.Height, 2));

                    double headOffSetX = shape.Width * headOffSet / length;
                    double headOffSetY = shape.Height * headOffSet / length;

                    double tailOffSetX = shape.Width * tailOffSet / length;
                    double tailOffSetY = shape.Height * tailOffSet / length;
                    // Corner points of the frame. Each branch below moves one start corner and one
                    // end corner toward each other before drawing.
                    PointF p11 = new PointF(shape.X, shape.Y);//left-up
                    PointF p12 = new PointF(shape.X, shape.Y + shape.Height); //left- bottom
                    PointF p21 = new PointF(shape.X + shape.Width, shape.Y + shape.Height);//right-bottom
                    PointF p22 = new PointF(shape.X + shape.Width, shape.Y);//right-up

                    // Type 1 runs top-left to bottom-right, type 2 bottom-left to top-right, type
                    // 3 bottom-right to top-left, and any other value top-right to bottom-left.
                    // The shortened ends are saved on the shape as StartPoint and EndPoint, so
                    // code reading them afterwards sees the adjusted positions.
                    if (shape.LineDrawType == 1)
                    {
                        p11.X += (float)headOffSetX;
                        p11.Y += (float)headOffSetY;
                        p21.X -= (float)tailOffSetX;
                        p21.Y -= (float)tailOffSetY;
                        g.DrawLine(pen, p11, p21);
                        shape.StartPoint = p11;
                        shape.EndPoint = p21;
                    }
                    else if (shape.LineDrawType == 2)
                    {
                        p12.X += (float)headOffSetX;
                        p12.Y -= (float)headOffSetY;
                        p22.X -= (float)tailOffSetX;
                        p22.Y += (float)tailOffSetY;
                        g.DrawLine(pen, p12, p22);
                        shape.StartPoint = p12; shape.EndPoint = p22;

                    }
                    else if (shape.LineDrawType == 3)
                    {
                        p21.X -= (float)headOffSetX;
                        p21.Y -= (float)headOffSetY;
                        p11.X += (float)tailOffSetX;
                        p11.Y += (float)tailOffSetY;
                        g.DrawLine(pen, p21, p11);
                        shape.StartPoint = p21; shape.EndPoint = p11;

                    }
                    else
                    {
                        p22.X -= (float)headOffSetX;
                        p22.Y += (float)headOffSetY;
                        p12.X += (float)tailOffSetX;
                        p12.Y -= (float)tailOffSetY;
                        g.DrawLine(pen, p22, p12);
                        shape.StartPoint = p22; shape.EndPoint = p12;

                    }




                }
            }

        }

        /// <summary>
        /// Turns g by shape.Rotation degrees about the centre of a box placed at (X, Y) with
        /// OriginalRect's size. The shift to the centre, the turn and the shift back must stay in
        /// this order; without the two translations the rotation would pivot on the surface origin
        /// and carry the shape away from its place. The change stays on g after return.
        /// </summary>
        private static void Rotate(AbstractGraphics g, ShapeShape2003 shape)
        {
            RectangleF boundsRectangle = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width, shape.OriginalRect.Height);
            PointF center = new PointF(boundsRectangle.X + boundsRectangle.Width / 2.0f, boundsRectangle.Y + boundsRectangle.Height / 2.0f);
            g.TranslateTransform(center.X, center.Y);
            g.RotateTransform(shape.Rotation);
            g.TranslateTransform(-center.X, -center.Y);
        }

        /// <summary>
        /// Draws a plain rectangle with optional text. Fill and border come from DrawRectangleBase
        /// and are not transformed, and the text area starts from OriginalRect. Only the left and
        /// top margins are applied, and they move the area rather than shrink it, so right and
        /// bottom margins do not change the text area here.
        /// </summary>
        internal static void DrawRectangle(AbstractGraphics g, ShapeShape2003 shape)
        {

            DrawRectangleBase(g, shape);

            RectangleF textRect = shape.OriginalRect;

            if (!shape.Line.IsNoLine)
            {
                textRect.Inflate(-shape.Line.Weight / 2, -shape.Line.Weight / 2);
            }
            float offSet = UtilShape2003.GetTextOffSetWidth(shape.Font.Size);

            // Top is grouped with Left, and Bottom with Right, when choosing where the font
            // padding goes. Left or Top with a left margin that truncates to 0 moves X in; Bottom
            // or Right with a right margin that truncates to 0 narrows the width. Any other
            // alignment gets no padding.
            if (shape.TextHorizontalAlignment == TextAlignmentType.Left ||
                shape.TextHorizontalAlignment == TextAlignmentType.Top)
            {
                if ((int)shape.TextFrame.LeftMargin == 0)
                {
                    textRect.X += offSet;
                }
            }
            else if (shape.TextHorizontalAlignment == TextAlignmentType.Bottom ||
                     shape.TextHorizontalAlignment == TextAlignmentType.Right)
            {
                if ((int)shape.TextFrame.RightMargin == 0)
                {
                    textRect.Width -= offSet;
                }
            }

            textRect.X += (float)shape.TextFrame.LeftMargin;
            textRect.Y += (float)shape.TextFrame.TopMargin;

            int fontheight = shape.Font.Height;
            if (textRect.Height < fontheight)
            {
                float n = (fontheight - textRect.Height) / 2;
                textRect = new RectangleF(textRect.X, textRect.Y - n, textRect.Width, fontheight);
            }
            UtilShape2003.DrawText(g, shape, textRect, shape.Text,
                shape.TextOrientation, shape.Font, shape.FontColor, shape.TextHorizontalAlignment, shape.TextVerticalAlignment);

        }

        /// <summary>
        /// Draws an ellipse with text. The fill is a full 360-degree pie path and the outline an
        /// ellipse over the same box. The text goes in the largest axis-aligned rectangle that fits
        /// inside the ellipse, taken from GetInnerRectOfEllipse. That area is then inset by half
        /// the border and either padded by font size when AutoMargins is set or reduced by all four
        /// margins otherwise.
        /// </summary>
        internal static void DrawOval(AbstractGraphics g, ShapeShape2003 shape)
        {
            // Returns before drawing anything, text included, when UtilDrawing.IsRectangleInValid
            // rejects OriginalRect.
            if (UtilDrawing.IsRectangleInValid(shape.OriginalRect))
            {
                return;
            }
            RectangleF boundsRectangle = shape.OriginalRect;

            if (!shape.Fill.IsNoFill)
            {
                System.Drawing.Brush brush = UtilShape2003.GetFillBrush(shape.Fill, shape.OriginalRect);
                System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                // A pie with a sweep of 360 covers the whole ellipse, and closing the figure gives
                // FillPath a closed region.
                path.AddPie(boundsRectangle.X, boundsRectangle.Y, boundsRectangle.Width, boundsRectangle.Height, 0, 360);
                path.CloseFigure();
                g.FillPath(brush, path);
            }
            if (!shape.Line.IsNoLine)
            {
                // Both arrowheads are set to None before the pen is built, so the ellipse outline
                // carries no arrow caps.
                shape.Line.BeginheadStyle = ArrowheadStyleType.None;
                shape.Line.EndheadStyle = ArrowheadStyleType.None;
                GarmenixPen pen = UtilShape2003.GetPen(shape.Line);
                g.DrawEllipse(pen, boundsRectangle.X, boundsRectangle.Y, boundsRectangle.Width, boundsRectangle.Height);
            }

            RectangleF textRect = shape.OriginalRect;
            // Example: a 200 by 100 oval gives an inner area of about 141.4 by 70.7, centred in
            // the oval.
            textRect = GetInnerRectOfEllipse(textRect);

            if (!shape.Line.IsNoLine)
            {
                textRect.Inflate(-shape.Line.Weight / 2, -shape.Line.Weight / 2);
            }

            // With AutoMargins, only the font padding is applied, using the same alignment rule as
            // DrawRectangle; the frame's margins are ignored.
            if (shape.AutoMargins)
            {
                float offSet = UtilShape2003.GetTextOffSetWidth(shape.Font.Size);

                if (shape.TextHorizontalAlignment == TextAlignmentType.Left ||
                    shape.TextHorizontalAlignment == TextAlignmentType.Top)
                {
                    if ((int)shape.TextFrame.LeftMargin == 0)
                    {
                        textRect.X += offSet;
                    }
                }
                else if (shape.TextHorizontalAlignment == TextAlignmentType.Bottom ||
                         shape.TextHorizontalAlignment == TextAlignmentType.Right)
                {
                    if ((int)shape.TextFrame.RightMargin == 0)
                    {
                        textRect.Width -= offSet;
                    }
                }
            }
            else
            {
                // Without AutoMargins, a zero top margin raises the area by one unit, and then all
                // four margins are taken off. X and Y move in by the left and top margins, the
                // width shrinks by left plus right, and the height by top plus bottom.
                if (0 == shape.TextFrame.TopMargin)
                {
                    textRect.Y -= 1;
                }

                textRect.X += (float)shape.TextFrame.LeftMargin;
                textRect.Width -= (float)(shape.TextFrame.LeftMargin + shape.TextFrame.RightMargin);
                textRect.Y += (float)shape.TextFrame.TopMargin;
                textRect.Height -= (float)(shape.TextFrame.TopMargin + shape.TextFrame.BottomMargin);

            }

            int fontheight = shape.Font.Height;
            if (textRect.Height < fontheight)
            {
                float n = (fontheight - textRect.Height) / 2;
                textRect = new RectangleF(textRect.X, textRect.Y - n, textRect.Width, fontheight);
            }

            UtilShape2003.DrawText(g, shape, textRect, shape.Text,
                shape.TextOrientation, shape.Font, shape.FontColor,
                shape.TextHorizontalAlignment, shape.TextVerticalAlignment);
        }

        /// <summary>
        /// Draws only a label's text, with no fill or border. The text is always black and anchored
        /// top-left, whatever the shape's colour and alignment settings say. The area is
        /// OriginalRect, grown to the font height when it is shorter.
        /// </summary>
        internal static void DrawLabel(AbstractGraphics g, ShapeShape2003 shape)
        {


            RectangleF textRect = shape.OriginalRect;

            int fontheight = shape.Font.Height;
            if (textRect.Height < fontheight)
            {
                float n = (fontheight - textRect.Height) / 2;
                textRect = new RectangleF(textRect.X, textRect.Y - n, textRect.Width, fontheight);
            }

            UtilShape2003.DrawText(g, shape, textRect, shape.Text, shape.TextOrientation, shape.Font, System.Drawing.Color.Black, TextAlignmentType.Left, TextAlignmentType.Top);

        }

        /// <summary>
        /// Draws a frame whose top edge is broken by a caption. The caption starts 8 units from the
        /// left. The top edge is drawn as two stubs, 8 units on the left and rightOffSet units back
        /// from the right corner, leaving a gap as wide as the caption. The frame pen is always
        /// black and ignores shape.Line.
        /// </summary>
        internal static void DrawGroupBox(AbstractGraphics g, ShapeShape2003 shape)
        {
            float leftOffSet = 8;
            float rightOffSet = 8;
            GarmenixPen pen = new GarmenixPen(System.Drawing.Color.Black);
            SizeF textSize = g.MeasureString(shape.Text, shape.Font);
            // If the caption plus both 8-unit stubs exceeds the width, the caption is squeezed to
            // the width minus 16 and the right stub stays at 8. Otherwise the right stub grows to
            // fill the rest. Example: width 100 with a 30-wide caption gives rightOffSet 62, so
            // the right stub ends exactly where the caption ends.
            if (textSize.Width + leftOffSet + rightOffSet > shape.Width)
            {
                textSize.Width = shape.Width - leftOffSet - rightOffSet;
            }
            else
            {
                rightOffSet = shape.Width - leftOffSet - textSize.Width;
            }

            RectangleF rect = new RectangleF((float)shape.X, (float)shape.Y, (float)shape.Width, (float)shape.Height);
            GraphicsPath path = new GraphicsPath();
            // The path runs left stub, left side, bottom, right side, right stub. The bottom is
            // drawn at Bottom - 1 so the one-unit stroke stays inside the frame.
            path.AddLine(rect.X, rect.Y, rect.X + leftOffSet, rect.Y);
            path.AddLine(rect.X, rect.Y, rect.X, rect.Bottom - 1);
            path.AddLine(rect.X, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
            path.AddLine(rect.Right, rect.Bottom - 1, rect.Right, rect.Y);
            path.AddLine(rect.Right, rect.Y, rect.Right - rightOffSet, rect.Y);
            g.DrawPath(pen, path);

            // The caption box is centred vertically on the top edge by moving it up by half the
            // text height.
            RectangleF textRect = new RectangleF(rect.X + leftOffSet, rect.Y - textSize.Height / 2, textSize.Width, textSize.Height);

            UtilShape2003.DrawText(g, shape, textRect, shape.Text, shape.TextOrientation, shape.Font, shape.FontColor, shape.TextHorizontalAlignment, shape.TextVerticalAlignment);
        }

        /// <summary>
        /// Draws a raised push button. It paints a control-coloured face, a dark inner line one
        /// unit inside the bottom and right, a white outer line along the top and left, and a black
        /// outer line along the bottom and right. The paths are drawn dark, then white, then black,
        /// so the later ones win where they meet at the corners.
        /// </summary>
        internal static void DrawButton(AbstractGraphics g, ShapeShape2003 shape)
        {
            Color backColor = KnownColorUtil.Control;
            Color lightGrayColor = KnownColorUtil.ControlDark;

            Color whiteColor = Color.White;
            Color blackColor = Color.Black;

            RectangleF drawRect = shape.OriginalRect;
            g.FillRectangle(new SolidBrush(backColor), drawRect.X, drawRect.Y, drawRect.Width, drawRect.Height);

            GraphicsPath lightPath = new GraphicsPath();
            lightPath.AddLine(drawRect.X + 1, drawRect.Bottom - 1, drawRect.Right - 1, drawRect.Bottom - 1);
            lightPath.AddLine(drawRect.Right - 1, drawRect.Y + 1, drawRect.Right - 1, drawRect.Bottom - 1);
            g.DrawPath(new GarmenixPen(lightGrayColor), lightPath);

            GraphicsPath whitePath = new GraphicsPath();
            whitePath.AddLine(drawRect.X, drawRect.Y, drawRect.Right, drawRect.Y);
            whitePath.AddLine(drawRect.X, drawRect.Y, drawRect.X, drawRect.Bottom);
            g.DrawPath(new GarmenixPen(whiteColor), whitePath);

            GraphicsPath blackPath = new GraphicsPath();
            blackPath.AddLine(drawRect.X, drawRect.Bottom, drawRect.Right, drawRect.Bottom);
            blackPath.AddLine(drawRect.Right, drawRect.Y, drawRect.Right, drawRect.Bottom);
            g.DrawPath(new GarmenixPen(blackColor), blackPath);

            // The caption is clipped to the button face. Saving the state first lets Restore
            // remove that clip, so later drawing is not cut.
            GraphicsState state = g.Save();
            g.SetClip(shape.OriginalRect);
            UtilShape2003.DrawText(g, shape, shape.OriginalRect, shape.Text, shape.TextOrientation, shape.Font, shape.FontColor, shape.TextHorizontalAlignment, shape.TextVerticalAlignment);
            g.Restore(state);
        }

        /// <summary>
        /// Draws a check box. Fill and border come from DrawRectangleBase, followed by a 10-unit
        /// white box 5 units from the left edge and centred vertically, its mark, and the caption
        /// to the right. Everything after the state save is clipped to the shape's frame, and the
        /// final Restore removes the clip.
        /// </summary>
        internal static void DrawCheckBox(AbstractGraphics g, ShapeShape2003 shape)
        {
            DrawRectangleBase(g, shape);
            GraphicsState state = g.Save();
            RectangleF checkBoxRectangle = new RectangleF(shape.X, shape.Y, shape.Width, shape.Height);
            // A zero or negative size is raised to 0.01 so SetClip always receives a positive
            // size. A frame like that clips out nearly everything drawn after it.
            if (checkBoxRectangle.Width <= 0)
            {
                checkBoxRectangle.Width = 0.01f;
            }
            if (checkBoxRectangle.Height <= 0)
            {
                checkBoxRectangle.Height = 0.01f;
            }

            g.SetClip(checkBoxRectangle);
            float leftOffSet = 5;
            float rectSize = 10;
            // Example: a frame 20 high puts the box top at Y + 5, since (20 - 10) / 2 = 5.
            RectangleF rect = new RectangleF(checkBoxRectangle.X + leftOffSet, checkBoxRectangle.Y + (checkBoxRectangle.Height - rectSize) / 2, rectSize, rectSize);
            Brush brush = new SolidBrush(Color.White);
            g.FillRectangle(brush, rect.X, rect.Y, rect.Width, rect.Height);

            // Checked draws a two-segment tick from (3, 6) to (5, 8) to (7, 4), measured from the
            // box corner. Mixed fills the box with a 50 percent black-and-white hatch. Any other
            // state leaves the box white. The black outline is drawn after either mark, so it
            // stays on top.
            if (shape.OptionsType == OptionsType.Checked)
            {
                GraphicsPath path = new GraphicsPath();
                path.AddLine(rect.X + 3, rect.Y + 6, rect.X + 5, rect.Y + 8);
                path.AddLine(rect.X + 5, rect.Y + 8, rect.X + 7, rect.Y + 4);
                g.DrawPath(new GarmenixPen(System.Drawing.Color.Black), path);
            }
            else if (shape.OptionsType == OptionsType.Mixed)
            {
                Brush patternBrush = new GarmenixHatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent50, System.Drawing.Color.Black, System.Drawing.Color.White);
                g.FillRectangle(patternBrush, rect.X, rect.Y, rect.Width, rect.Height);
            }
            g.DrawRectangle(new GarmenixPen(System.Drawing.Color.Black), rect.X, rect.Y, rect.Width, rect.Height);
            if (!string.IsNullOrEmpty(shape.Text))
            {
                // The caption is measured with GenericTypographic and LineLimit inside a box as
                // wide as the shape plus 1, never narrower than its first character, and exactly
                // one character line high. Only lines that fit wholly in that height are counted
                // in the measured size.
                StringFormat strFormat = new StringFormat(StringFormat.GenericTypographic);
                strFormat.FormatFlags |= StringFormatFlags.LineLimit;
                float textWidth = shape.Width + 1;
                string char1 = "a";
                if (shape.Text.Length > 0)
                {
                    char1 = shape.Text.Substring(0, 1);
                }
                SizeF char1Size = g.MeasureString(char1, shape.Font);
                if (textWidth < char1Size.Width)
                {
                    textWidth = char1Size.Width;
                }
                float textHeight = char1Size.Height;
                SizeF textSize = new SizeF(textWidth, textHeight);
                SizeF textTrueSize = g.MeasureString(shape.Text, shape.Font, textSize, strFormat);
                int span = UtilDrawing.GetTextSpan(g, shape.Font);
                // The caption box starts GetTextSpan units to the right of the check box and is
                // centred vertically in the frame using the measured height.
                RectangleF textRect = new RectangleF(rect.Right + span, checkBoxRectangle.Y + (checkBoxRectangle.Height - textTrueSize.Height) / 2, textTrueSize.Width, textTrueSize.Height);

                UtilShape2003.DrawText(g, shape, textRect, shape.Text,
                    shape.TextOrientation, shape.Font, shape.FontColor,
                    shape.TextHorizontalAlignment,
                    shape.TextVerticalAlignment);
            }
            g.Restore(state);
        }

        /// <summary>
        /// Draws an option button using the same layout as DrawCheckBox's box and caption, but with
        /// a circle instead of a square. It draws a black ring, a white disc inset by 1 unit, and a
        /// 5-unit black dot when Checked. Unlike DrawCheckBox, no clip is set around the caption.
        /// </summary>
        internal static void DrawRadioButton(AbstractGraphics g, ShapeShape2003 shape)
        {
            RectangleF checkBoxRectangle = new RectangleF(shape.X, shape.Y, shape.Width, shape.Height);
            DrawRectangleBase(g, shape);
            float leftOffSet = 5;
            float rectSize = 10;
            RectangleF rect = new RectangleF(checkBoxRectangle.X + leftOffSet, checkBoxRectangle.Y + (checkBoxRectangle.Height - rectSize) / 2, rectSize, rectSize);
            g.DrawPie(new GarmenixPen(System.Drawing.Color.Black), rect.X, rect.Y, rect.Width, rect.Height, 0, 360);
            Brush brush = new SolidBrush(System.Drawing.Color.White);
            g.FillPie(brush, rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2, -90, 450);
            if (shape.OptionsType == OptionsType.Checked)
            {
                // The dot starts 2.5 units inside a 10-unit ring and is 5 units wide, so its
                // centre matches the ring's centre at 5, 5.
                g.FillPie(new SolidBrush(System.Drawing.Color.Black), rect.X + 2.5F, rect.Y + 2.5F, rectSize / 2, rectSize / 2, 0, 360);
            }
            StringFormat strFormat = new StringFormat(StringFormat.GenericTypographic);
            strFormat.FormatFlags |= StringFormatFlags.LineLimit;
            // Caption measurement mirrors DrawCheckBox: the width is the shape width plus 1, but
            // at least one first-character width, and the height is one character line.
            float textWidth = shape.Width + 1;
            string char1 = "a";
            if (shape.Text.Length > 0)
            {
                char1 = shape.Text.Substring(0, 1);
            }
            SizeF char1Size = g.MeasureString(char1, shape.Font);
            if (textWidth < char1Size.Width)
            {
                textWidth = char1Size.Width;
            }
            float textHeight = char1Size.Height;
            SizeF textSize = new SizeF(textWidth, textHeight);
            SizeF textTrueSize = g.MeasureString(shape.Text, shape.Font, textSize, strFormat);
            int span = UtilDrawing.GetTextSpan(g, shape.Font);
            RectangleF textRect = new RectangleF(rect.Right + span, checkBoxRectangle.Y + (checkBoxRectangle.Height - textTrueSize.Height) / 2, textTrueSize.Width, textTrueSize.Height);
            UtilShape2003.DrawText(g, shape, textRect, shape.Text,
                shape.TextOrientation, shape.Font, shape.FontColor,
                 shape.TextHorizontalAlignment, shape.TextVerticalAlignment);
        }

        /// <summary>
        /// Draws a list box. It paints a white data area with the visible items, a 14-unit scroll
        /// bar on the right with up and down buttons, and a thumb only when some items are hidden.
        /// Items start at StartShownValueIndex and are stacked one character height apart. Items
        /// whose index appears in SelectedListValuesIndex get a black outline.
        /// </summary>
        internal static void DrawListBox(AbstractGraphics g, ShapeShape2003 shape)
        {
            RectangleF listBoxRectangle = shape.OriginalRect;
            float barWidth = 14;
            RectangleF dataRect = new RectangleF(listBoxRectangle.X, listBoxRectangle.Y, listBoxRectangle.Width - barWidth, listBoxRectangle.Height);
            g.FillRectangle(new SolidBrush(System.Drawing.Color.White), dataRect.X, dataRect.Y, dataRect.Width, dataRect.Height);
            GraphicsPath dataRectPath = new GraphicsPath();
            // Only the top, left and bottom edges are stroked; the right edge is left open where
            // the bar begins.
            dataRectPath.AddLine(dataRect.X, dataRect.Y, dataRect.Right, dataRect.Y);
            dataRectPath.AddLine(dataRect.X, dataRect.Y, dataRect.X, dataRect.Bottom);
            dataRectPath.AddLine(dataRect.X, dataRect.Bottom, dataRect.Right, dataRect.Bottom);
            g.DrawPath(new GarmenixPen(System.Drawing.Color.Black), dataRectPath);

            // The row height is the measured height of the single character a in the shape's font.
            float charHeight = g.MeasureString("a", shape.Font).Height;
            float curHeight = listBoxRectangle.Y + 1;
            int i = shape.StartShownValueIndex;
            // Rows are drawn while items remain and the next row's top is above Bottom - 1.
            // Example: height 50, row height 12 and start 0 give rows at Y+1, 13, 25 and 37. The
            // next top, Y+49, fails the test, so four rows show. A null ListValues draws no rows.
            while (shape.ListValues != null && i < shape.ListValues.Count && curHeight < listBoxRectangle.Bottom - 1)
            {
                string s = Convert.ToString(shape.ListValues[i]);
                RectangleF rect = new RectangleF(listBoxRectangle.X + 1, curHeight, dataRect.Width - 2, charHeight);
                UtilShape2003.DrawText(g, shape, rect, s, shape.TextOrientation, shape.Font, shape.FontColor, shape.TextHorizontalAlignment, shape.TextVerticalAlignment);
                if (shape.SelectedListValuesIndex != null)
                {
                    // Each selected entry is converted with Convert.ToInt16 and compared with the
                    // row index, and every match draws an outline around that row.
                    foreach (object obj in shape.SelectedListValuesIndex)
                    {
                        if (Convert.ToInt16(obj) == i)
                        {
                            g.DrawRectangle(new GarmenixPen(System.Drawing.Color.Black), rect.X, rect.Y, rect.Width, rect.Height);
                        }
                    }
                }

                curHeight += charHeight;
                i++;
            }

            // This is the last index actually drawn, or one below the start when no row was drawn;
            // the thumb test below relies on it.
            int endShownValuesIndex = i - 1;

            RectangleF barRect = new RectangleF(dataRect.Right + 1, dataRect.Y, barWidth, listBoxRectangle.Height);
            g.FillRectangle(new SolidBrush(Color.FromArgb(212, 208, 200)), barRect.X, barRect.Y, barRect.Width, barRect.Height + 1);
            // The up button is drawn inline with the same highlight and shadow strokes that
            // DrawBarButton uses, but without its two bottom strokes. Both buttons are 11 units
            // high and get a 2 by 2 black square as their glyph.
            RectangleF barUpRect = new RectangleF(barRect.X, barRect.Y, barWidth, 11);
            g.FillRectangle(new SolidBrush(KnownColorUtil.Control), barUpRect.X, barUpRect.Y, barUpRect.Width, barUpRect.Height);
            g.DrawLine(new GarmenixPen(System.Drawing.Color.White), barUpRect.X + 1, barUpRect.Y + 1, barUpRect.X + 1, barUpRect.Bottom - 1);
            g.DrawLine(new GarmenixPen(KnownColorUtil.ControlDark), barUpRect.X + 1, barUpRect.Bottom, barUpRect.Right - 2, barUpRect.Bottom);
            g.DrawLine(new GarmenixPen(KnownColorUtil.ControlDark), barUpRect.Right - 1, barUpRect.Y + 1, barUpRect.Right - 1, barUpRect.Bottom - 1);
            GraphicsPath barUpPath = new GraphicsPath();
            barUpPath.AddLine(barUpRect.Right, barUpRect.Y, barUpRect.Right, barUpRect.Bottom);
            barUpPath.AddLine(barUpRect.Right - 1, barUpRect.Bottom, barUpRect.Right, barUpRect.Bottom);
            g.DrawPath(new GarmenixPen(System.Drawing.Color.Black), barUpPath);
            g.FillRectangle(new SolidBrush(System.Drawing.Color.Black), barUpRect.X + 5, barUpRect.Y + 5, 2, 2);

            RectangleF barDownRect = new RectangleF(barRect.X, barRect.Bottom - 11, barWidth, 11);
            DrawBarButton(g, barDownRect);
            g.FillRectangle(new SolidBrush(System.Drawing.Color.Black), barDownRect.X + 5, barDownRect.Y + 5, 2, 2);

            // The thumb appears only when not every item fits. Its height is the shown fraction of
            // the track, and its top offset is the start index plus one over the count; both are
            // multiplied by the track height left after the two 11-unit buttons. Example: 10 items
            // with rows 0 to 3 shown and list height 50 give track 28, thumb height 4/10 × 28 =
            // 11.2, and a top 2.8 below the up button.
            if (shape.ListValues != null && endShownValuesIndex - shape.StartShownValueIndex < shape.ListValues.Count - 1)
            {
                float barMiddleHeight = (float)(endShownValuesIndex - shape.StartShownValueIndex + 1) / shape.ListValues.Count * (listBoxRectangle.Height - barUpRect.Height - barDownRect.Height);
                float barUpMiddleRectTop = (float)(shape.StartShownValueIndex + 1) / shape.ListValues.Count * (listBoxRectangle.Height - barUpRect.Height - barDownRect.Height);
                RectangleF barMiddleRect = new RectangleF(barRect.X, barRect.Y + barUpRect.Height + barUpMiddleRectTop, barWidth, barMiddleHeight);
                DrawBarButton(g, barMiddleRect);
            }
        }

        /// <summary>
        /// Draws a raised scroll-bar button in rect. It paints a control-coloured face, a white
        /// line one unit inside the left edge, dark lines one unit inside the bottom and right, and
        /// a black path along the right edge and one unit below the bottom. The button's outline
        /// therefore reaches Bottom + 1.
        /// </summary>
        private static void DrawBarButton(AbstractGraphics g, RectangleF rect)
        {
            g.FillRectangle(new SolidBrush(KnownColorUtil.Control), rect.X, rect.Y, rect.Width, rect.Height);
            g.DrawLine(new GarmenixPen(System.Drawing.Color.White), rect.X + 1, rect.Y + 1, rect.X + 1, rect.Bottom - 1);
            g.DrawLine(new GarmenixPen(KnownColorUtil.ControlDark), rect.X + 1, rect.Bottom, rect.Right - 2, rect.Bottom);
            g.DrawLine(new GarmenixPen(KnownColorUtil.ControlDark), rect.Right - 1, rect.Y + 1, rect.Right - 1, rect.Bottom - 1);
            GraphicsPath barUpPath = new GraphicsPath();
            barUpPath.AddLine(rect.Right, rect.Y, rect.Right, rect.Bottom);
            barUpPath.AddLine(rect.Right - 1, rect.Bottom, rect.Right, rect.Bottom);
            barUpPath.AddLine(rect.Right - 1, rect.Bottom, rect.Right - 1, rect.Bottom + 1);
            barUpPath.AddLine(rect.X, rect.Bottom + 1, rect.Right - 1, rect.Bottom + 1);
            g.DrawPath(new GarmenixPen(System.Drawing.Color.Black), barUpPath);
        }

        /// <summary>
        /// Draws a drop-down box. It paints a white face and a square button at the right whose
        /// side is the smaller of width and height. It then adds a black downward triangle in the
        /// button, the selected value on the left, and finally a gray outline drawn over
        /// everything.
        /// </summary>
        internal static void DrawComboBox(AbstractGraphics g, ShapeShape2003 shape)
        {
            RectangleF comboBoxRect = shape.OriginalRect;
            g.FillRectangle(new SolidBrush(System.Drawing.Color.White), comboBoxRect.X, comboBoxRect.Y, comboBoxRect.Width, comboBoxRect.Height);
            float size = 0;
            if (comboBoxRect.Width > comboBoxRect.Height)
            {
                size = comboBoxRect.Height;
            }
            else
            {
                size = comboBoxRect.Width;
            }
            RectangleF barRect = new RectangleF(comboBoxRect.Right - size, comboBoxRect.Y, size, comboBoxRect.Height);
            DrawSpinPart(g, barRect);

            // The triangle size is half the button's smaller side. Example: a 100 by 20 box gives
            // a 20 by 20 button and size 10. The tip sits 2 units below the button centre, and the
            // 10-wide base sits 5 units above the tip.
            float triangleSize = barRect.Width / 2;
            if (barRect.Height < barRect.Width)
            {
                triangleSize = barRect.Height / 2;
            }
            float triangleTopHeight = triangleSize / 2;
            PointF pMiddle = new PointF(barRect.X + barRect.Width / 2, barRect.Y + barRect.Height / 2 + triangleTopHeight * 0.4f);
            PointF pLeft = new PointF(pMiddle.X - triangleSize / 2, pMiddle.Y - triangleTopHeight);
            PointF pRight = new PointF(pMiddle.X + triangleSize / 2, pLeft.Y);
            g.FillPolygon(new SolidBrush(System.Drawing.Color.Black), new PointF[] { pMiddle, pLeft, pRight });

            // The selected value is drawn only when the box is wider than it is tall. It is
            // left-aligned, vertically centred and starts 5 units in from the left; an empty or
            // null value draws nothing.
            if (comboBoxRect.Width > comboBoxRect.Height)
            {
                if (!string.IsNullOrEmpty(shape.SelectedValue))
                {
                    RectangleF textRect = new RectangleF(shape.X, shape.Y, shape.Width, shape.Height);
                    textRect.X += 5;
                    UtilShape2003.DrawText(g, shape, textRect, shape.SelectedValue, shape.TextOrientation, shape.Font, shape.FontColor, TextAlignmentType.Left, TextAlignmentType.Center);
                }
            }
            g.DrawRectangle(new GarmenixPen(System.Drawing.Color.FromArgb(130, 135, 144)), comboBoxRect.X, comboBoxRect.Y, comboBoxRect.Width, comboBoxRect.Height);
        }

        /// <summary>
        /// Draws a comment box, its shadow and its pointer line. The box is shifted by ColumnsWidth
        /// and/or RowsHeight depending on where CommentArrowRow and CommentArrowColumn lie relative
        /// to Row and Column. Restore undoes that shift before the pointer is drawn, so the
        /// pointer's points are in unshifted coordinates.
        /// </summary>
        internal static void DrawComment(AbstractGraphics g, ShapeShape2003 shape)
        {
            GraphicsState state = g.Save();
            // There are four placements, and the column tests use CommentArrowColumn + 1. An arrow
            // row greater than Row with the column not greater shifts right by ColumnsWidth. A
            // greater column with the row not greater shifts down by RowsHeight. Both greater
            // leaves the box in place. Neither greater shifts by both amounts.
            if (shape.CommentArrowRow > shape.Row && shape.CommentArrowColumn + 1 <= shape.Column)
            {
                g.TranslateTransform(shape.ColumnsWidth, 0);
            }
            else if (shape.CommentArrowColumn + 1 > shape.Column && shape.CommentArrowRow <= shape.Row)
            {
                g.TranslateTransform(0, shape.RowsHeight);
            }
            else if (shape.CommentArrowColumn + 1 > shape.Column && shape.CommentArrowRow > shape.Row)
            {
                g.TranslateTransform(0, 0);
            }
            else
            {
                g.TranslateTransform(shape.ColumnsWidth, shape.RowsHeight);

            }
            DrawRectangleBase(g, shape);

            RectangleF commentRect = shape.OriginalRect;
            // Text sits 3 units in from the sides and 1 unit in from the top and bottom, and is
            // always black and top-left aligned.
            commentRect.Inflate(-3, -1);
            UtilShape2003.DrawText(g, shape, commentRect, shape.Text,
                shape.TextOrientation, shape.Font,
                System.Drawing.Color.Black,
                TextAlignmentType.Left, TextAlignmentType.Top);

            RectangleF rect = shape.OriginalRect;
            // The start point is set before any branch, so it serves as the pointer start when no
            // case below replaces it.
            PointF commentStartPoint = new PointF(rect.X, rect.Y);
            // The shadow is two 3-unit strokes drawn with the line's pen. One runs just right of
            // the box from Y+3 to Bottom+2, and the other just below it from X+3 to Right+3.
            PointF p1 = new PointF(rect.Right + 1, rect.Y + 3);
            PointF p2 = new PointF(rect.Right + 1, rect.Bottom + 2);
            PointF p3 = new PointF(rect.X + 3, rect.Bottom + 1);
            GarmenixPen pen = UtilShape2003.GetPen(shape.Line);
            pen.Width = 3;
            g.DrawLine(pen, p1, p2);
            p2 = new PointF(rect.Right + 3, rect.Bottom + 1);
            g.DrawLine(pen, p3, p2);

            // Restoring here removes the box shift. The pen is a separate object and keeps its
            // settings, so its width is reset to 1 and a 3 by 3 arrow cap is put on its start.
            g.Restore(state);
            pen.Width = 1;

            AdjustableArrowCap stealthArrow = new AdjustableArrowCap(3, 3);
            pen.CustomStartCap = stealthArrow;
            PointF commentEndPoint = new PointF(shape.ColumnsWidth, shape.RowsHeight);
            // Pointer ends for each placement. The first case runs from the left edge near the
            // bottom, or at RowsHeight when that is smaller than the box height, to (ColumnsWidth,
            // 0). The second runs from near the right edge at the top, or at ColumnsWidth when
            // that is smaller than the box width, to (box width, RowsHeight). In the third case,
            // when RowsHeight and ColumnsWidth are both at most the box size, no inner branch
            // matches and the defaults are kept.
            if (shape.CommentArrowRow > shape.Row && shape.CommentArrowColumn + 1 <= shape.Column)
            {
                commentStartPoint = new PointF(0, shape.ActualRect.Height - 5);
                commentEndPoint = new PointF(shape.ColumnsWidth, 0);
                if (shape.RowsHeight < shape.OriginalRect.Height)
                {
                    commentStartPoint = new PointF(0, shape.RowsHeight);
                }
            }
            else if (shape.CommentArrowColumn + 1 > shape.Column && shape.CommentArrowRow <= shape.Row)
            {
                commentStartPoint = new PointF(shape.ActualRect.Width - 5, 0);
                commentEndPoint = new PointF(shape.OriginalRect.Width, shape.RowsHeight);
                if (shape.ColumnsWidth < shape.OriginalRect.Width)
                {
                    commentStartPoint = new PointF(shape.ColumnsWidth, 0);
                }
            }
            else if (shape.CommentArrowColumn + 1 > shape.Column && shape.CommentArrowRow > shape.Row)
            {
                if (shape.RowsHeight > shape.OriginalRect.Height && shape.ColumnsWidth > shape.OriginalRect.Width)
                {
                    commentStartPoint = new PointF(shape.ActualRect.Width - 5, shape.RowsHeight);
                    commentEndPoint = new PointF(shape.OriginalRect.Width, shape.OriginalRect.Height);
                }
                else if (shape.RowsHeight <= shape.OriginalRect.Height && shape.ColumnsWidth > shape.OriginalRect.Width)
                {
                    commentStartPoint = new PointF(shape.ActualRect.Width - 5, shape.RowsHeight);
                    commentEndPoint = new PointF(shape.OriginalRect.Width, 0);
                }
                else if (shape.RowsHeight > shape.OriginalRect.Height && shape.ColumnsWidth <= shape.OriginalRect.Width)
                {
                    commentStartPoint = new PointF(shape.ColumnsWidth, shape.ActualRect.Height - 5);
                    commentEndPoint = new PointF(shape.ActualRect.Width - 5, shape.OriginalRect.Height);
                }
            }

            g.DrawLine(pen, commentStartPoint, commentEndPoint);
        }

        /// <summary>
        /// Draws a vertical scroll bar. It paints a light face, gray shading lines along the
        /// bottom, left and right, two pixel-grid glyphs from the tables at the top and bottom, and
        /// a thumb whose position follows CurrentValue between Min and Max. Each table entry is one
        /// gray level, used for the red, green and blue of a single one-unit segment.
        /// </summary>
        internal static void DrawScrollBar(AbstractGraphics g, ShapeShape2003 shape)
        {
            RectangleF scrollBarRect = shape.OriginalRect;
            g.FillRectangle(new SolidBrush(System.Drawing.Color.FromArgb(240, 240, 240)), scrollBarRect.X, scrollBarRect.Y, scrollBarRect.Width, scrollBarRect.Height);

            // The bottom shading is six rows going up from Bottom - 1, each a slightly different
            // gray. The left edge then gets six columns and the right edge three.
            float bottom = scrollBarRect.Bottom - 1;

            GarmenixPen pen = new GarmenixPen(System.Drawing.Color.FromArgb(234, 234, 234));
            g.DrawLine(pen, scrollBarRect.Left, bottom, scrollBarRect.Right, bottom);

            bottom -= 1;
            pen = new GarmenixPen(System.Drawing.Color.FromArgb(244, 244, 244));
            g.DrawLine(pen, scrollBarRect.Left, bottom, scrollBarRect.Right, bottom);
            bottom -= 1;
            pen = new GarmenixPen(System.Drawing.Color.FromArgb(244, 244, 244));
            g.DrawLine(pen, scrollBarRect.Left, bottom, scrollBarRect.Right, bottom);
            bottom -= 1;

            pen = new GarmenixPen(System.Drawing.Color.FromArgb(243, 243, 243));
            g.DrawLine(pen, scrollBarRect.Left, bottom, scrollBarRect.Right, bottom);
            bottom -= 1;

            pen = new GarmenixPen(System.Drawing.Color.FromArgb(242, 242, 242));
            g.DrawLine(pen, scrollBarRect.Left, bottom, scrollBarRect.Right, bottom);
            bottom -= 1;

            pen = new GarmenixPen(System.Drawing.Color.FromArgb(241, 241, 241));
            g.DrawLine(pen, scrollBarRect.Left, bottom, scrollBarRect.Right, bottom);

            float left = scrollBarRect.Left;
            pen = new GarmenixPen(System.Drawing.Color.FromArgb(248, 248, 248));
            g.DrawLine(pen, left, scrollBarRect.Top, left, scrollBarRect.Bottom);
            left += 1;
            pen = new GarmenixPen(System.Drawing.Color.FromArgb(227, 227, 227));
            g.DrawLine(pen, left, scrollBarRect.Top, left, scrollBarRect.Bottom);
            left += 1;
            pen = new GarmenixPen(System.Drawing.Color.FromArgb(227, 227, 227));
            g.DrawLine(pen, left, scrollBarRect.Top, left, scrollBarRect.Bottom);
            left += 1;
            pen = new GarmenixPen(System.Drawing.Color.FromArgb(231, 231, 231));
            g.DrawLine(pen, left, scrollBarRect.Top, left, scrollBarRect.Bottom);
            left += 1;
            pen = new GarmenixPen(System.Drawing.Color.FromArgb(237, 237, 237));
            g.DrawLine(pen, left, scrollBarRect.Top, left, scrollBarRect.Bottom);
            left += 1;
            pen = new GarmenixPen(System.Drawing.Color.FromArgb(239, 239, 239));
            g.DrawLine(pen, left, scrollBarRect.Top, left, scrollBarRect.Bottom);

            left = scrollBarRect.Right - 1;
            pen = new GarmenixPen(System.Drawing.Color.FromArgb(234, 234, 234));
            g.DrawLine(pen, left, scrollBarRect.Top, left, scrollBarRect.Bottom);
            left -= 1;
            pen = new GarmenixPen(System.Drawing.Color.FromArgb(242, 242, 242));
            g.DrawLine(pen, left, scrollBarRect.Top, left, scrollBarRect.Bottom);
            left -= 1;
            pen = new GarmenixPen(System.Drawing.Color.FromArgb(241, 241, 241));
            g.DrawLine(pen, left, scrollBarRect.Top, left, scrollBarRect.Bottom);

            int[,] upArrowPoints = { { 245, 246, 243, 241, 236, 246, 238, 249, 243, 242, 241, 240, 240, 240, 240 }, 
			                         { 237, 235, 232, 237, 242, 245, 247, 244, 244, 244, 242, 242, 241, 240, 240 }, 
			                         { 240, 245, 242, 239, 250, 243, 243, 34, 246, 244, 243, 241, 240, 240, 240 }, 
			                         { 244, 231, 242, 247, 245, 249, 32, 36, 66, 249, 242, 242, 242, 241, 240 }, 
			                         { 239, 247, 245, 248, 236, 33, 42, 89, 88, 78, 254, 243, 248, 240, 234 }, 
			                         { 241, 247, 243, 246, 31, 55, 86, 117, 116, 93, 78, 240, 244, 246, 244 }, 
			                         { 238, 243, 247, 45, 78, 125, 153, 154, 155, 148, 126, 113, 252, 237, 247 }, 
			                         { 243, 247, 104, 138, 176, 191, 186, 191, 191, 196, 195, 193, 167, 246, 246 }, 
			                         { 241, 249, 242, 249, 241, 251, 247, 244, 239, 246, 247, 239, 239, 243, 247 }, 
			                         { 242, 245, 249, 243, 243, 241, 244, 247, 247, 250, 248, 240, 250, 249, 234 } 
                        };
            // The first table is centred horizontally, with its middle placed Width/2 below the
            // top, so it sits centred in a square as wide as the bar. width / 2 and height / 2 are
            // integer divisions: 15 columns give 7.
            int height = upArrowPoints.GetLength(0);
            int width = upArrowPoints.GetLength(1);
            float left1 = scrollBarRect.X + scrollBarRect.Width / 2 - width / 2;
            float top = scrollBarRect.Y + scrollBarRect.Width / 2 - height / 2;

            for (int rowIndex = 0; rowIndex < height; rowIndex++)
            {
                left = left1;
                for (int columnIndex = 0; columnIndex < width; columnIndex++)
                {

                    int a = upArrowPoints[rowIndex, columnIndex];
                    // Each pixel is a one-unit horizontal line from left to left + 1 in gray a.
                    // left then advances, and each finished row steps top down by 1.
                    g.DrawLine(new GarmenixPen(Color.FromArgb(a, a, a)), left, top, left + 1, top);
                    left += 1;
                }
                top += 1;
            }

            int[,] downArrowPoints = { { 242, 248, 241, 245, 249, 242, 243, 246, 245, 241, 251, 238, 244, 245 }, 
			                           { 244, 245, 243, 240, 245, 244, 249, 247, 241, 248, 243, 247, 249, 245 }, 
			                           { 246, 55, 45, 31, 29, 35, 28, 26, 37, 41, 84, 122, 244, 233 }, 
			                           { 244, 247, 100, 104, 88, 84, 91, 85, 108, 156, 180, 238, 245, 251 }, 
			                           { 244, 245, 249, 124, 130, 132, 121, 155, 183, 204, 246, 247, 245, 239 }, 
			                           { 241, 241, 246, 243, 133, 139, 154, 178, 198, 241, 245, 245, 241, 243 }, 
			                           { 240, 241, 246, 242, 247, 132, 185, 205, 254, 244, 253, 238, 237, 239 }, 
			                           { 240, 239, 245, 244, 242, 251, 189, 244, 241, 246, 236, 238, 247, 241 }, 
			                           { 240, 239, 240, 241, 244, 245, 246, 245, 244, 240, 240, 240, 240, 240 } 
                                     };
            height = downArrowPoints.GetLength(0);
            width = downArrowPoints.GetLength(1);
            left1 = scrollBarRect.X + scrollBarRect.Width / 2 - width / 2;
            // The second table is centred the same way in a square at the bottom, with its middle
            // placed Width/2 above Bottom.
            top = scrollBarRect.Bottom - scrollBarRect.Width / 2 - height / 2;
            for (int rowIndex = 0; rowIndex < height; rowIndex++)
            {
                left = left1;
                for (int columnIndex = 0; columnIndex < width; columnIndex++)
                {

                    int a = downArrowPoints[rowIndex, columnIndex];
                    g.DrawLine(new GarmenixPen(Color.FromArgb(a, a, a)), left, top, left + 1, top);
                    left += 1;
                }
                top += 1;
            }


            int[] scrollPartBorderColors = { 154, 227, 221, 215, 211, 221, 150 };
            int outsideBorderColor1 = 150;
            int outsideBorderColor2 = 207;
            int outsideBorderColor3 = 151;
            int[] borderColors = { 203, 206, 199, 187 };

            int[,] scrollPart = { 
                                  { 246, 246, 246, 242, 241, 239 }, 
			                      { 245, 245, 243, 240, 238, 236 }, 
			                      { 245, 243, 240, 236, 234, 232 }, 
			                      { 244, 241, 236, 233, 231, 230 }, 
			                      { 228, 241, 239, 236, 235, 234 } 
                                };
            // The thumb centre skips the top square, then moves through the track of Height - 2 ×
            // Width in proportion to CurrentValue between Min and Max. Example: Y 0, Width 17,
            // Height 200, Min 0, Max 100 and CurrentValue 50 give 17 + 166 × 0.5 = 100.
            float scrollTop = (float)(scrollBarRect.Y + scrollBarRect.Width + (scrollBarRect.Height - 2 * scrollBarRect.Width) * (shape.CurrentValue - shape.Min) / (shape.Max - shape.Min));
            height = scrollPart.GetLength(0);
            width = scrollPart.GetLength(1);
            // The 5 by 6 texture is drawn from X + 2, starting two rows above the thumb centre, so
            // it covers scrollTop - 2 to scrollTop + 2.
            left1 = scrollBarRect.X + 2;
            top = scrollTop - 2;
            for (int rowIndex = 0; rowIndex < height; rowIndex++)
            {
                left = left1;
                for (int columnIndex = 0; columnIndex < width; columnIndex++)
                {

                    int a = scrollPart[rowIndex, columnIndex];
                    g.DrawLine(new GarmenixPen(Color.FromArgb(a, a, a)), left, top, left + 1, top);
                    left += 1;
                }
                top += 1;

            }
            // Four single-unit dots at scrollTop ± 3 near both sides mark the corners of the
            // thumb's outline.
            g.DrawLine(new GarmenixPen(Color.FromArgb(borderColors[0],borderColors[0],borderColors[0])), scrollBarRect.X + 1, scrollTop - 3, scrollBarRect.X + 2, scrollTop - 3);
            g.DrawLine(new GarmenixPen(Color.FromArgb(borderColors[1],borderColors[1],borderColors[1])), scrollBarRect.Right - 3, scrollTop - 3, scrollBarRect.Right - 2, scrollTop - 3);
            g.DrawLine(new GarmenixPen(Color.FromArgb(borderColors[2],borderColors[2],borderColors[2])), scrollBarRect.X + 1, scrollTop + 3, scrollBarRect.X + 2, scrollTop + 3);
            g.DrawLine(new GarmenixPen(Color.FromArgb(borderColors[3],borderColors[3],borderColors[3])), scrollBarRect.Right - 3, scrollTop + 3, scrollBarRect.Right - 2, scrollTop + 3);

            // Right of the texture, entries 1 to 5 of scrollPartBorderColors fill the same five
            // rows out to Right - 3. Entries 0 and 6 then draw the top and bottom edges at
            // scrollTop - 3 and scrollTop + 3.
            left = scrollBarRect.X + 2 + scrollPart.GetLength(1);
            top = scrollTop - 2;
            for (int parti = 1; parti < scrollPartBorderColors.Length - 1; parti++)
            {
                g.DrawLine(new GarmenixPen(Color.FromArgb(scrollPartBorderColors[parti],scrollPartBorderColors[parti],scrollPartBorderColors[parti])), left, top, scrollBarRect.Right - 3, top);
                top += 1;
            }

            left = scrollBarRect.X + 2;
            top = scrollTop - 3;
            g.DrawLine(new GarmenixPen(Color.FromArgb(scrollPartBorderColors[0],scrollPartBorderColors[0],scrollPartBorderColors[0])), left, top, scrollBarRect.Right - 3, top);
            left = scrollBarRect.X + 2;
            top = scrollTop + 3;
            g.DrawLine(new GarmenixPen(Color.FromArgb(scrollPartBorderColors[6],scrollPartBorderColors[6],scrollPartBorderColors[6])), left, top, scrollBarRect.Right - 3, top);

            // The vertical edges are one line on the left at X + 1 and two on the right at Right -
            // 2 and Right - 3, each spanning the five body rows.
            g.DrawLine(new GarmenixPen(Color.FromArgb(outsideBorderColor3,outsideBorderColor3,outsideBorderColor3)), scrollBarRect.X + 1, scrollTop - 2, scrollBarRect.X + 1, scrollTop + 2);
            g.DrawLine(new GarmenixPen(Color.FromArgb(outsideBorderColor1,outsideBorderColor1,outsideBorderColor1)), scrollBarRect.Right - 2, scrollTop - 2, scrollBarRect.Right - 2, scrollTop + 2);
            g.DrawLine(new GarmenixPen(Color.FromArgb(outsideBorderColor2,outsideBorderColor2,outsideBorderColor2)), scrollBarRect.Right - 3, scrollTop - 2, scrollBarRect.Right - 3, scrollTop + 2);

        }

        /// <summary>
        /// Draws a spin button as two stacked halves, each painted by DrawSpinPart, with an upward
        /// triangle in the top half and a downward one in the bottom half. The triangle size is
        /// half the smaller side of the top half and is reused for the bottom. Example: a 16 by 30
        /// spinner gives 16 by 15 halves and size 7.5. The top triangle's tip sits 1.5 units above
        /// its half's centre, with the base 3.75 below the tip.
        /// </summary>
        internal static void DrawSpinner(AbstractGraphics g, ShapeShape2003 shape)
        {
            RectangleF spinRect = shape.OriginalRect;
            g.FillRectangle(new SolidBrush(System.Drawing.Color.White), spinRect.X, spinRect.Y, spinRect.Width, spinRect.Height);
            RectangleF topRect = new RectangleF(spinRect.X, spinRect.Y, spinRect.Width, spinRect.Height / 2);
            DrawSpinPart(g, topRect);
            float size = topRect.Width / 2;
            if (topRect.Height < topRect.Width)
            {
                size = topRect.Height / 2;
            }
            float triangleTopHeight = size / 2;
            PointF pMiddle = new PointF(topRect.X + topRect.Width / 2, topRect.Y + topRect.Height / 2 - triangleTopHeight * 0.4f);
            PointF pLeft = new PointF(pMiddle.X - size / 2, pMiddle.Y + triangleTopHeight);
            PointF pRight = new PointF(pMiddle.X + size / 2, pLeft.Y);
            g.FillPolygon(new SolidBrush(System.Drawing.Color.Black), new PointF[] { pMiddle, pLeft, pRight });

            RectangleF bottomRect = new RectangleF(spinRect.X, spinRect.Y + spinRect.Height / 2, spinRect.Width, spinRect.Height / 2);
            DrawSpinPart(g, bottomRect);
            float triangleBottomHeight = size / 2;
            pMiddle = new PointF(bottomRect.X + bottomRect.Width / 2, bottomRect.Y + bottomRect.Height / 2 + triangleBottomHeight * 0.4f);
            pLeft = new PointF(pMiddle.X - size / 2, pMiddle.Y - triangleBottomHeight);
            pRight = new PointF(pMiddle.X + size / 2, pLeft.Y);
            g.FillPolygon(new SolidBrush(System.Drawing.Color.Black), new PointF[] { pMiddle, pLeft, pRight });
        }

        /// <summary>
        /// Paints a shaded button face in rect. An upper gradient of seven lighter grays starts at
        /// Y + 3, and a lower gradient of nine darker grays starts at the middle; corner pixels and
        /// outline strokes follow. The lower gradient is drawn second, so it overwrites any upper
        /// lines that run past the middle.
        /// </summary>
        private static void DrawSpinPart(AbstractGraphics g, RectangleF rect)
        {
            int[] arcBorderColors = { 242, 241, 240, 239, 237, 236, 235 };
            int[] arcColors = { 221, 219, 218, 216, 214, 212, 210, 209, 207 };

            // The number of lines per gray comes from ToCeilingInt applied to half the inner
            // height divided by the number of grays. Example: height 20 gives (20 - 4) / 2 = 8, so
            // about 1.14 for the upper band and about 0.89 for the lower band before conversion.
            float height = (rect.Height - 4) / 2;
            int heightSpan = UtilShape2003.ToCeilingInt(height / arcBorderColors.Length);

            int color;
            float top = rect.Y + 3;
            for (int colorIndex = 0; colorIndex < arcBorderColors.Length; colorIndex++)
            {
                for (int ii = 0; ii < heightSpan; ii++)
                {

                    color = arcBorderColors[colorIndex];
                    using (GarmenixPen pen = new GarmenixPen(Color.FromArgb(color, color, color)))
                    {
                        g.DrawLine(pen, rect.X + 2, top, rect.Right - 3, top);
                        top++;
                    }
                }
            }


            top = rect.Y + rect.Height / 2;
            heightSpan = UtilShape2003.ToCeilingInt((rect.Height - 4) / 2 / arcColors.Length);
            for (int colorIndex = 0; colorIndex < arcColors.Length; colorIndex++)
            {
                for (int ii = 0; ii < heightSpan; ii++)
                {

                    color = arcColors[colorIndex];
                    using (GarmenixPen pen = new GarmenixPen(Color.FromArgb(color, color, color)))
                    {
                        g.DrawLine(pen, rect.X + 2, top, rect.Right - 3, top);
                        top++;

                        // The inner break only leaves the per-gray loop; the matching test after
                        // it stops the outer loop too. Drawing therefore ends once the next line
                        // position reaches Bottom - 3.
                        if (top >= rect.Bottom - 3)
                        {
                            break;
                        }
                    }
                }
                if (top >= rect.Bottom - 3)
                {
                    break;
                }

            }

            // 3D effect
            g.DrawLine(new GarmenixPen(Color.FromArgb(138, 138, 138)), rect.X, rect.Y + 1, rect.X + 1, rect.Y + 1);
            // Single-unit strokes in mid grays mark each corner of the face, the left side first
            // and then the right side from Right - 3 outward.
            g.DrawLine(new GarmenixPen(Color.FromArgb(147, 147, 147)), rect.X + 1, rect.Y, rect.X + 1, rect.Y + 1);
            g.DrawLine(new GarmenixPen(Color.FromArgb(143, 143, 143)), rect.X + 1, rect.Y + 1, rect.X + 2, rect.Y + 1);
            g.DrawLine(new GarmenixPen(Color.FromArgb(226, 226, 226)), rect.X + 1, rect.Y + 2, rect.X + 2, rect.Y + 2);
            g.DrawLine(new GarmenixPen(Color.FromArgb(228, 228, 228)), rect.X + 2, rect.Y + 1, rect.X + 3, rect.Y + 1);
            g.DrawLine(new GarmenixPen(Color.FromArgb(250, 250, 250)), rect.X + 2, rect.Y + 2, rect.X + 3, rect.Y + 2);
            g.DrawLine(new GarmenixPen(Color.FromArgb(226, 226, 226)), rect.X + 1, rect.Bottom - 3, rect.X + 2, rect.Bottom - 3);
            g.DrawLine(new GarmenixPen(Color.FromArgb(250, 250, 250)), rect.X + 2, rect.Bottom - 3, rect.X + 3, rect.Bottom - 3);
            g.DrawLine(new GarmenixPen(Color.FromArgb(138, 138, 138)), rect.X, rect.Bottom - 2, rect.X + 1, rect.Bottom - 2);
            g.DrawLine(new GarmenixPen(Color.FromArgb(143, 143, 143)), rect.X + 1, rect.Bottom - 2, rect.X + 2, rect.Bottom - 2);
            g.DrawLine(new GarmenixPen(Color.FromArgb(228, 228, 228)), rect.X + 2, rect.Bottom - 2, rect.X + 3, rect.Bottom - 2);
            g.DrawLine(new GarmenixPen(Color.FromArgb(147, 147, 147)), rect.X + 1, rect.Bottom - 1, rect.X + 2, rect.Bottom - 1);


            g.DrawLine(new GarmenixPen(Color.FromArgb(147, 147, 147)), rect.Right - 3, rect.Y, rect.Right - 2, rect.Y);
            g.DrawLine(new GarmenixPen(Color.FromArgb(226, 226, 226)), rect.Right - 3, rect.Y + 1, rect.Right - 2, rect.Y + 1);
            g.DrawLine(new GarmenixPen(Color.FromArgb(143, 143, 143)), rect.Right - 2, rect.Y + 1, rect.Right - 1, rect.Y + 1);
            g.DrawLine(new GarmenixPen(Color.FromArgb(138, 138, 138)), rect.Right - 1, rect.Y + 1, rect.Right - 1, rect.Y + 2);
            g.DrawLine(new GarmenixPen(Color.FromArgb(250, 250, 250)), rect.Right - 3, rect.Y + 2, rect.Right - 2, rect.Y + 2);
            g.DrawLine(new GarmenixPen(Color.FromArgb(228, 228, 228)), rect.Right - 2, rect.Y + 2, rect.Right - 1, rect.Y + 2);
            g.DrawLine(new GarmenixPen(Color.FromArgb(250, 250, 250)), rect.Right - 3, rect.Bottom - 3, rect.Right - 2, rect.Bottom - 3);
            g.DrawLine(new GarmenixPen(Color.FromArgb(226, 226, 226)), rect.Right - 2, rect.Bottom - 3, rect.Right - 1, rect.Bottom - 3);
            g.DrawLine(new GarmenixPen(Color.FromArgb(228, 228, 228)), rect.Right - 3, rect.Bottom - 2, rect.Right - 2, rect.Bottom - 2);
            g.DrawLine(new GarmenixPen(Color.FromArgb(147, 147, 147)), rect.Right - 2, rect.Bottom - 2, rect.Right - 2, rect.Bottom - 1);
            g.DrawLine(new GarmenixPen(Color.FromArgb(143, 143, 143)), rect.Right - 2, rect.Bottom - 2, rect.Right - 1, rect.Bottom - 2);
            g.DrawLine(new GarmenixPen(Color.FromArgb(138, 138, 138)), rect.Right - 1, rect.Bottom - 3, rect.Right - 1, rect.Bottom - 2);


            // The outline is dark lines stopping 2 units short of each corner on all four sides,
            // leaving the corner strokes above to fill the gaps. The light inner lines on the left
            // and right change shade at the midpoint Y + 3 + (Height - 4) / 2. The top and bottom
            // inner lines reuse the first upper gray and the last lower gray.
            g.DrawLine(new GarmenixPen(Color.FromArgb(112, 112, 112)), rect.X + 2, rect.Y, rect.Right - 3, rect.Y);
            g.DrawLine(new GarmenixPen(Color.FromArgb(252, 252, 252)), rect.X + 3, rect.Y + 1, rect.Right - 4, rect.Y + 1);
            g.DrawLine(new GarmenixPen(Color.FromArgb(arcBorderColors[0], arcBorderColors[0], arcBorderColors[0])), rect.X + 3, rect.Y + 2, rect.Right - 4, rect.Y + 2);
            g.DrawLine(new GarmenixPen(Color.FromArgb(112, 112, 112)), rect.Right - 1, rect.Y + 2, rect.Right - 1, rect.Bottom - 3);
            g.DrawLine(new GarmenixPen(Color.FromArgb(250, 250, 250)), rect.Right - 2, rect.Y + 3, rect.Right - 2, rect.Bottom - 4 - (rect.Height - 4) / 2);
            g.DrawLine(new GarmenixPen(Color.FromArgb(245, 245, 245)), rect.Right - 2, rect.Y + 3 + (rect.Height - 4) / 2, rect.Right - 2, rect.Bottom - 4);
            g.DrawLine(new GarmenixPen(Color.FromArgb(112, 112, 112)), rect.X, rect.Y + 2, rect.X, rect.Bottom - 3);
            g.DrawLine(new GarmenixPen(Color.FromArgb(250, 250, 250)), rect.X + 1, rect.Y + 3, rect.X + 1, rect.Bottom - 4 - (rect.Height - 4) / 2);
            g.DrawLine(new GarmenixPen(Color.FromArgb(246, 246, 246)), rect.X + 1, rect.Y + 3 + (rect.Height - 4) / 2, rect.X + 1, rect.Bottom - 4);
            g.DrawLine(new GarmenixPen(Color.FromArgb(112, 112, 112)), rect.X + 2, rect.Bottom - 1, rect.Right - 3, rect.Bottom - 1);
            g.DrawLine(new GarmenixPen(Color.FromArgb(243, 243, 243)), rect.X + 3, rect.Bottom - 2, rect.Right - 4, rect.Bottom - 2);
            g.DrawLine(new GarmenixPen(Color.FromArgb(arcColors[arcColors.Length - 1], arcColors[arcColors.Length - 1], arcColors[arcColors.Length - 1])), rect.X + 3, rect.Bottom - 3, rect.Right - 4, rect.Bottom - 3);


        }

        /// <summary>
        /// Draws an embedded picture. It applies CalcTransform to g, which stays in place after
        /// return, and paints any fill. It then decodes the image from the picture's stream,
        /// optionally makes it two-tone, crops or grays it, draws it over the frame, and finally
        /// strokes a border. It returns early, without a border, when no image data is available.
        /// </summary>
        internal static void DrawPicture(AbstractGraphics g, ShapeShape2003 shape)
        {

            g.MultiplyTransform(ShapeHelperShape2003.CalcTransform(shape));

            RectangleF boundsRectangle = new RectangleF((float)shape.X, (float)shape.Y, (float)shape.Width, (float)shape.Height);

            if (!shape.Fill.IsNoFill)
            {
                System.Drawing.Brush brush = UtilShape2003.GetFillBrush(shape.Fill, boundsRectangle);
                g.FillRectangle(brush, boundsRectangle);
            }

            Picture pic = (Picture)shape.SourceShape;
            Image image = null;
            Stream ms = UtilDrawing.GetStreamFromPicture(pic);
            // A null or empty stream means there is nothing to draw. The stream, if any, is closed
            // before returning.
            if (ms == null || ms.Length == 0)
            {
                if (ms != null)
                {
                    ms.Close();
                }
                return;
            }
            ImageType imageType = ImageHelper.GetImageType(ms);
            // redraw transparent bitmaps
            if (GarmenixExcelPage.IsPicTransparent(pic, imageType))
            {
                // When IsPicTransparent says so, the stream is replaced by the one from
                // ReDrawBmpImage. The old stream is closed and the new one rewound so
                // Image.FromStream reads it from the start.
                Stream newMs = GarmenixExcelPage.ReDrawBmpImage(pic, ms);
                ms.Close();
                ms = newMs;
                ms.Position = 0;
            }
            // GDI+ needs the source stream to stay open for as long as an Image loaded from it is
            // used, so ms stays open until the image is disposed near the end. An
            // ArgumentException from decoding closes the stream and is turned into a
            // CellsException of type IO.
            try
            {
                image = Image.FromStream(ms);
            }
            catch (ArgumentException)
            {
                ms.Close();
                throw new CellsException(ExceptionType.IO, "Image content has been corrupted.");
            }
            #region BiLevel
            // For IsBiLevel, the decoded image is copied to a Bitmap and the original is disposed
            // before ConvertToBitonal runs. The copy is disposed only if a different image comes
            // back, and any exception falls back to the plain copy.
            if (shape.SourceShape.FormatPicture.IsBiLevel)
            {
                Bitmap rawBmp = new Bitmap(image);
                try
                {
                    image.Dispose();
                    image = UtilDrawing.ConvertToBitonal(rawBmp);
                    if (image != rawBmp) rawBmp.Dispose();
                }
                catch
                {
                    image = rawBmp;
                }
            }
            #endregion
            if (image == null)
            {
                if (ms != null)
                {
                    ms.Close();
                }
                return;
            }

            #region crop picture
            MsoFormatPicture fp = pic.FormatPicture;
            double left = fp.LeftCrop;
            double right = fp.RightCrop;
            double top = fp.TopCrop;
            double bottom = fp.BottomCrop;

            // Crop values are fractions of the image size. Example: a 400 by 300 image with
            // LeftCrop 0.1 and RightCrop 0.2 gives a source X of 40 and a source width of 280.
            float srcRegionX = (float)(image.Size.Width * left);
            float srcRegionY = (float)(image.Size.Height * top);
            float srcRegionWidth = (float)(image.Size.Width * (1 - left - right));
            float srcRegionHeight = (float)(image.Size.Height * (1 - top - bottom));


            // Any non-zero crop sum draws only the source region into the frame, with the frame
            // values truncated to integers, and skips the gray step. Crops that add up to zero,
            // such as 0.1 and -0.1, take the uncropped path.
            if (left + right + top + bottom != 0)
            {
                if (image != null) g.DrawImage(image, new Rectangle((int)shape.X, (int)shape.Y, (int)shape.Width, (int)shape.Height), srcRegionX, srcRegionY, srcRegionWidth, srcRegionHeight, GraphicsUnit.Pixel);
            }
            else
            {
                if (image != null)
                {
                    // Without cropping, IsBiLevel or IsGray pictures are re-rendered through
                    // GetImageColorPixelGray at the frame size, but only when the truncated width
                    // and height are both non-zero. Otherwise the image is drawn as decoded.
                    if (fp.IsBiLevel || fp.IsGray)
                    {
                        if ((int)shape.Width != 0 && (int)shape.Height != 0)
                        {
                            Image grayImage = GetImageColorPixelGray(image, shape);
                            image.Dispose();
                            image = grayImage;
                        }
                        if (image != null) g.DrawImage(image, shape.X, shape.Y, shape.Width, shape.Height);
                    }
                    else
                    {
                        if (image != null) g.DrawImage(image, shape.X, shape.Y, shape.Width, shape.Height);
                    }
                }
            }
            #endregion
            // The image is disposed before its stream is closed, which keeps the stream-lifetime
            // rule noted above.
            if (image != null)
            {
                image.Dispose();
            }
            if (ms != null)
            {
                ms.Close();
            }
            // The border rectangle is grown by half the line weight on each side, so the inner
            // edge of the stroke meets the picture. Arrowheads are cleared while the pen is built
            // and then put back on shape.Line.
            if (!shape.Line.IsNoLine)
            {
                ArrowheadStyleType bs = shape.Line.BeginheadStyle;
                ArrowheadStyleType es = shape.Line.EndheadStyle;
                shape.Line.BeginheadStyle = ArrowheadStyleType.None;
                shape.Line.EndheadStyle = ArrowheadStyleType.None;
                GarmenixPen pen = UtilShape2003.GetPen(shape.Line);
                boundsRectangle.Inflate(shape.Line.Weight / 2, shape.Line.Weight / 2);
                g.DrawRectangle(pen, boundsRectangle.X, boundsRectangle.Y, boundsRectangle.Width, boundsRectangle.Height);
                shape.Line.BeginheadStyle = bs;
                shape.Line.EndheadStyle = es;
            }
        }

        /// <summary>
        /// Builds the matrix that mirrors a frame about its centre and rotates it by Rotation
        /// degrees. The mirror uses a scale of -1 with an offset of twice the centre, so x maps to
        /// 2·cx - x: with cx 50, x 40 goes to 60. Centre values pass through
        /// UtilDrawing.ToPointNetNoChange.
        /// </summary>
        internal static Matrix CalcTransform(ShapeShape2003 frame)
        {
            RectangleF rect = new RectangleF(frame.X, frame.Y, frame.Width, frame.Height);
            float cx = rect.X + rect.Width / 2;
            float cy = rect.Y + rect.Height / 2;
            Matrix m = new Matrix(
               frame.IsHorizonalFlipped ? -1 : 1,
               0,
               0,
               frame.IsVerticalFlipped ? -1 : 1,
               frame.IsHorizonalFlipped ? UtilDrawing.ToPointNetNoChange(cx) * 2 : 0,
               frame.IsVerticalFlipped ? UtilDrawing.ToPointNetNoChange(cy) * 2 : 0);

            // RotateAt prepends by default, so points are rotated before they are mirrored. The
            // angle is negated when exactly one axis is flipped.
            m.RotateAt(
                (frame.IsHorizonalFlipped ^ frame.IsVerticalFlipped) ? -frame.Rotation : frame.Rotation,
                new PointF(UtilDrawing.ToPointNetNoChange(cx), UtilDrawing.ToPointNetNoChange(cy)));
            
            // This applies to frames flagged IsRotation45_135 that are exported by rendering and
            // sit in neither a chart nor a group. An appended shift moves the centre to where it
            // would be for a frame with width and height swapped, anchored at the same corner.
            // Example: a 100 by 40 frame gets a shift of -30 in X and +30 in Y.
            if(frame.IsRotation45_135)
            {
                if (!frame.IsInChart && !frame.IsInGroup && frame.IsExportShapeByRender)
                {
                    m.Translate(UtilDrawing.ToPointNetNoChange(rect.Height / 2 - rect.Width / 2), UtilDrawing.ToPointNetNoChange(rect.Width / 2 - rect.Height / 2),MatrixOrder.Append);
                }
            }

            return m;
        }

        /// <summary>
        /// Returns a new Bitmap of the frame's truncated size holding a muted gray version of
        /// image. Each opaque pixel becomes the average of its channels scaled by 0.8. Fully
        /// transparent pixels are left as resized, and every written pixel gets alpha 255. As
        /// named, rowIndex walks the x axis and columnindex the y axis.
        /// </summary>
        private static Bitmap GetImageColorPixelGray(Image image,ShapeShape2003 shape)
        {
            Bitmap temp = new Bitmap(image, (int)shape.Width, (int)shape.Height);
            float percentage = 0.8f;

            Color color;
            for (int rowIndex = temp.Width - 1; rowIndex >= 0; rowIndex--)
            {
                for (int columnindex = temp.Height - 1; columnindex >= 0; columnindex--)
                {
                    color = temp.GetPixel(rowIndex, columnindex);
                    int alpha = color.A;
                    int red = color.R;
                    int green = color.G;
                    int blue = color.B;
                    if (alpha == 0)
                    {
                        continue;
                    }
                    // Pure black is treated as white before scaling, so it comes out as 204, the
                    // same as white, rather than as 0.
                    if (red + blue + green == 0)
                    {
                        red = 255;
                        green = 255;
                        blue = 255;
                    }
                    // Each channel is scaled and truncated before averaging. Example: (100, 150,
                    // 200) gives (80 + 120 + 160) / 3 = 120.
                    int grayValue = ((int)(red * percentage) + (int)(blue * percentage) + (int)(green * percentage)) / 3;
                    temp.SetPixel(rowIndex, columnindex, Color.FromArgb(255, grayValue, grayValue, grayValue));
                }
            }
            return temp;
        }

        /// <summary>
        /// Draws the stored preview image of an embedded object. ImageData is converted with
        /// MetafileToPng when IfNeedToPng asks for it, then decoded and passed through
        /// SetFormatPicture for gray, two-tone, brightness and contrast. The result is drawn
        /// cropped or whole into the frame. With no data, only the border is drawn.
        /// </summary>
        internal static void DrawOleObject(AbstractGraphics g, ShapeShape2003 shape)
        {


            RectangleF rect = new RectangleF((float)shape.X, (float)shape.Y, (float)shape.Width, (float)shape.Height);

            OleObject pic = (OleObject)shape.SourceShape;

            byte[] data = pic.ImageData;
            if (data != null)
            {
                if (ImageHelper.IfNeedToPng(pic.ImageType))
                {
                    data = ImageHelper.MetafileToPng(data, pic.ImageType);
                }
                Stream ms = new System.IO.MemoryStream(data);
                if (ms != null && ms.Length != 0)
                {
                    Image image = Image.FromStream(ms);
                    // Nothing is drawn for a zero-width or zero-height frame, though the image is
                    // still disposed afterwards.
                    if (image != null && rect.Width != 0 && rect.Height != 0)
                    {
                        double left = shape.SourceShape.FormatPicture.LeftCrop;
                        double right = shape.SourceShape.FormatPicture.RightCrop;
                        double top = shape.SourceShape.FormatPicture.TopCrop;
                        double bottom = shape.SourceShape.FormatPicture.BottomCrop;

                        MsoFormatPicture fp = shape.SourceShape.FormatPicture;
                        SetFormatPicture(ref image, fp);

                        if (left + right + top + bottom != 0)
                        {
                            float srcRegionX = (float)(image.Size.Width * left);
                            float srcRegionY = (float)(image.Size.Height * top);
                            float srcRegionWidth = (float)(image.Size.Width * (1 - left - right));
                            float srcRegionHeight = (float)(image.Size.Height * (1 - top - bottom));

                            float offSet = 0.5f;
                            // The cropped source region is widened by half a unit on each side.
                            // Example: source X 40 with width 280 becomes X 39.5 with width 281.
                            // As named, destR is passed as the source rectangle and rect as the
                            // destination.
                            RectangleF destR = new RectangleF(srcRegionX - offSet, srcRegionY - offSet, srcRegionWidth + 2 * offSet, srcRegionHeight + 2 * offSet);
                            g.DrawImage(image, rect, destR, GraphicsUnit.Pixel);

                        }
                        else
                        {

                            if (image.Size.Width != 0 && image.Size.Height != 0)
                            {
                                g.DrawImage(image, (float)shape.X, (float)shape.Y, (float)shape.Width, (float)shape.Height);
                            }
                        }
                    }
                    if (image != null)
                    {
                        image.Dispose();
                    }
                }
                if (ms != null)
                {
                    ms.Close();
                }
            }


            // The border is stroked even when ImageData is null. It grows the frame by half the
            // line weight, as in DrawPicture, with arrowheads cleared while the pen is built and
            // then put back.
            if (!shape.Line.IsNoLine)
            {
                ArrowheadStyleType bs = shape.Line.BeginheadStyle;
                ArrowheadStyleType es = shape.Line.EndheadStyle;

                shape.Line.BeginheadStyle = ArrowheadStyleType.None;
                shape.Line.EndheadStyle = ArrowheadStyleType.None;
                GarmenixPen pen = UtilShape2003.GetPen(shape.Line);
                rect.Inflate(shape.Line.Weight / 2, shape.Line.Weight / 2);
                g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                shape.Line.BeginheadStyle = bs;
                shape.Line.EndheadStyle = es;
            }
        }

        /// <summary>
        /// Replaces the caller's image through ref with processed copies. IsGray alone and IsGray
        /// with IsBiLevel both call GetImageColorPixelGray with 127, differing only in the flag
        /// passed; IsBiLevel without IsGray changes nothing here. A brightness and contrast pass
        /// follows when InnertBrightness or Contrast is non-zero. A zero-sized image is left
        /// unchanged.
        /// </summary>
        private static void SetFormatPicture(ref Image image, MsoFormatPicture fp)
        {


            if (image.Width == 0 || image.Height == 0)
            {
                return;
            }

            if (!fp.IsBiLevel && fp.IsGray)
            {
                image = UtilDrawing.GetImageColorPixelGray(image, image.Width, image.Height, false, 127);
            }
            else if (fp.IsBiLevel && fp.IsGray)
            {
                image = UtilDrawing.GetImageColorPixelGray(image, image.Width, image.Height, true, 127);
            }
            if (fp.InnertBrightness != 0 || fp.Contrast != 0)
            {
                image = UtilDrawing.GetImageByBrightnessAndContrast(image, image.Width, image.Height, fp.InnertBrightness, fp.InnerContrast);
            }
        }




        /// <summary>
        /// Returns the largest axis-aligned rectangle inside the ellipse that fills rectangle. Its
        /// corner lies where the ray toward the box corner meets the ellipse: angle = atan(B/R),
        /// and r is the ellipse's polar radius at that angle. For positive sizes the result is the
        /// box scaled by 1/√2 about its centre. Example: a 100 by 100 circle gives R = r = 50 and
        /// deltaX ≈ 14.64, so about 70.7 by 70.7.
        /// </summary>
        internal static RectangleF GetInnerRectOfEllipse(RectangleF rectangle)
        {
            double R = rectangle.Width / 2;
            double B = rectangle.Height / 2;
            double angle = Math.Atan(B / R);
            double r = Math.Sqrt(1 / ((Math.Cos(angle) * Math.Cos(angle)) / (R * R) + (Math.Sin(angle) * Math.Sin(angle)) / (B * B)));
            float deltaX = (float)(R - r * Math.Cos(angle));
            float deltaY = (float)(B - r * Math.Sin(angle));
            RectangleF innerRectangle = new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
            innerRectangle.Inflate(-deltaX, -deltaY);
            return innerRectangle;
        }

        /// <summary>
        /// Builds a text area from squares inscribed in two circles anchored at the oval's top-left
        /// corner, one with the smaller semi-axis as its radius and one with the larger. The longer
        /// direction takes its position and length from the larger circle's square, and the shorter
        /// direction from the smaller one. Example: a 200 by 100 oval at the origin gives X ≈
        /// 29.29, Y ≈ 14.64 and a size of about 141.42 by 70.71.
        /// </summary>
        private static RectangleF GetTextRectForOval(RectangleF ovalRect, int fontheight)
        {
            float R = 0;
            float r = 0;
            bool isWidthMorethanHeight = true;

            if (ovalRect.Width > ovalRect.Height)
            {
                isWidthMorethanHeight = true;
                R = ovalRect.Height / 2;
                r = ovalRect.Width / 2;
            }
            else
            {
                isWidthMorethanHeight = false;
                R = ovalRect.Width / 2;
                r = ovalRect.Height / 2;
            }

            RectangleF onlyRect = GetCircleRect(R, ovalRect.Location);
            RectangleF wholeRect = GetCircleRect(r, ovalRect.Location);
            PointF location = new PointF();
            SizeF size = new SizeF();
            if (isWidthMorethanHeight)
            {
                location.X = wholeRect.Left;
                location.Y = onlyRect.Top;
                size.Width = wholeRect.Width;
                size.Height = onlyRect.Height;
            }
            else
            {
                location.X = onlyRect.Left;
                location.Y = wholeRect.Top;
                size.Width = onlyRect.Width;
                size.Height = wholeRect.Height;
            }
            return new RectangleF(location, size);

        }

        /// <summary>
        /// Returns the square inscribed in a circle of radius r whose bounding box starts at
        /// leftTop. Its side is r·2·cos 45°, that is r√2, and it is centred on leftTop plus r.
        /// Example: r 10 gives a side of about 14.14, starting about 2.93 in from each edge.
        /// </summary>
        private static RectangleF GetCircleRect(float r, PointF leftTop)
        {
            float x = leftTop.X + r;
            float y = leftTop.Y + r;
            double angle1 = Math.PI / 4;
            float xLeft = (float)(x - r * Math.Cos(angle1));
            float yTop = (float)(y - r * Math.Sin(angle1));
            float width = (float)(r * 2 * Math.Cos(angle1));
            return new RectangleF(xLeft, yTop, width, width);
        }


        /// <summary>
        /// Paints the fill over OriginalRect, using a brush requested for a rectangle path of that
        /// area, and strokes the border at X, Y, Width, Height. Arrowheads are cleared while GetPen
        /// builds the pen and put back afterwards, so shape.Line is left as it was.
        /// </summary>
        private static void DrawRectangleBase(AbstractGraphics g, ShapeShape2003 shape)
        {
            if (!shape.Fill.IsNoFill)
            {
                GraphicsPath path = new GraphicsPath();
                path.AddRectangle(shape.OriginalRect);
                Brush brush = UtilShape2003.GetFillBrush(shape.Fill, path);
                g.FillRectangle(brush, shape.OriginalRect);
            }

            if (!shape.Line.IsNoLine)
            {
                ArrowheadStyleType bs = shape.Line.BeginheadStyle;
                ArrowheadStyleType es = shape.Line.EndheadStyle;
                shape.Line.BeginheadStyle = ArrowheadStyleType.None;
                shape.Line.EndheadStyle = ArrowheadStyleType.None;
                GarmenixPen pen = UtilShape2003.GetPen(shape.Line);

                float x = shape.X;
                float y = shape.Y;
                float width = shape.Width;
                float height = shape.Height;
                // Borders of weight 1 or less pull the right and bottom edges in by half the
                // weight; weight 1 takes 0.5 off the width and the height. Thicker borders are not
                // adjusted.
                if (shape.Line.Weight <= 1)
                {
                    width = width - shape.Line.Weight / 2;
                    height = height - shape.Line.Weight / 2;
                }
                g.DrawRectangle(pen, x, y, width, height);
                shape.Line.BeginheadStyle = bs;
                shape.Line.EndheadStyle = es;
            }
        }

        /// <summary>
        /// Creates a ShapeArrowShape2003 for the shape at its position, then draws the line itself
        /// through DrawLine. DrawLine also records StartPoint and EndPoint for diagonal lines.
        /// </summary>
        internal static void DrawShapeArrow(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeArrowShape2003 shapeArrowShape = new ShapeArrowShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            DrawLine(g, shape);
        }

        /// <summary>
        /// From here on, connector and arrow shapes are drawn entirely by their own classes. Each
        /// method builds one with g, the shape's X and Y and the shape itself, then calls
        /// DrawShapeGraph; this struct adds no transform, clip or text of its own.
        /// </summary>
        internal static void DrawElbowConnector(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeElbowConnectorShape2003 elbowConnectorShape = new ShapeElbowConnectorShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
           elbowConnectorShape.DrawShapeGraph();
        }

        internal static void DrawFreeform(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeFreeformShape2003 freeformShape = new ShapeFreeformShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            freeformShape.DrawShapeGraph();
        }

        internal static void DrawBentConnector4(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeBentConnector4Shape2003 bentConnectorShape = new ShapeBentConnector4Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            bentConnectorShape.DrawShapeGraph();
        }
        internal static void DrawBentConnector5(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeBentConnector5Shape2003 shapeBentConnector5Shape = new ShapeBentConnector5Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeBentConnector5Shape.DrawShapeGraph();
        }
        internal static void DrawBentConnector2(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeBentConnector2Shape2003 shapeBentConnector2Shape2003 = new ShapeBentConnector2Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeBentConnector2Shape2003.DrawShapeGraph();
        }

        internal static void DrawCurvedConnector(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeCurvedConnector3Shape2003 shapeCurvedConnector3Shape2003 = new ShapeCurvedConnector3Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeCurvedConnector3Shape2003.DrawShapeGraph();

        }

        internal static void DrawCurvedConnector2(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeCurvedConnector2Shape2003 shapeCurvedConnector2Shape = new ShapeCurvedConnector2Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeCurvedConnector2Shape.DrawShapeGraph();

        }

        internal static void DrawCurvedConnector4(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeCurvedConnector4Shape2003 shapeCurvedConnector4Shape = new ShapeCurvedConnector4Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeCurvedConnector4Shape.DrawShapeGraph();

        }

        internal static void DrawCurvedConnector5(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeCurvedConnector5Shape2003 shapeCurvedConnector5Shape = new ShapeCurvedConnector5Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeCurvedConnector5Shape.DrawShapeGraph();

        }

        /// <summary>
        /// Block arrows follow the same pattern. The cast to ShapeShape2003 only restates the
        /// parameter's own type.
        /// </summary>
        internal static void DrawShapeRightArrow(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeRightArrowShape2003 shaperightArrowShape = new ShapeRightArrowShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shaperightArrowShape.DrawShapeGraph();
        }

        internal static void DrawShapeLeftArrow(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLeftArrowShape2003 lefttArrowShape = new ShapeLeftArrowShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            lefttArrowShape.DrawShapeGraph();
        }

        internal static void DrawShapeLeftRightArrow(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLeftRightArrowShape2003 leftRightArrowShape = new ShapeLeftRightArrowShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            leftRightArrowShape.DrawShapeGraph();
        }

        internal static void DrawShapeDownArrow(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeDownArrowShape2003 downArrowShape = new ShapeDownArrowShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            downArrowShape.DrawShapeGraph();
        }

        internal static void DrawShapeUpArrow(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeUpArrowShape2003 upArrowShape = new ShapeUpArrowShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            upArrowShape.DrawShapeGraph();
        }

        internal static void DrawShapeUpDownArrow(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeUpDownArrowShape2003 upDonwnArrowShape = new ShapeUpDownArrowShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            upDonwnArrowShape.DrawShapeGraph();
        }

        internal static void DrawShapeQuadArrow(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeQuadArrowShape2003 shapeQuadArrowShape2003 = new ShapeQuadArrowShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeQuadArrowShape2003.DrawShapeGraph();
        }

        internal static void DrawBentArrow(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeBentArrowShape2003 bentArrowShape = new ShapeBentArrowShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            bentArrowShape.DrawShapeGraph();
        }

        internal static void DrawLeftUpArrow(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLeftUpArrowShape2003 leftUpArrowShape = new ShapeLeftUpArrowShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            leftUpArrowShape.DrawShapeGraph();
        }

        internal static void DrawBentUpArrow(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeBentUpArrowShape2003 bentUpArrowShape = new ShapeBentUpArrowShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            bentUpArrowShape.DrawShapeGraph();
        }

        internal static void DrawNotchedRightArrow(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeNotchedRightArrowShape2003 NotchedRightArrowShape = new ShapeNotchedRightArrowShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            NotchedRightArrowShape.DrawShapeGraph();
        }

        internal static void DrawPentagon(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapePentagonShape2003 shapePentagonShape = new ShapePentagonShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapePentagonShape.DrawShapeGraph();
        }

        internal static void DrawChevron(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeChevronShape2003 chevronShape = new ShapeChevronShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            chevronShape.DrawShapeGraph();
        }

        internal static void DrawStripedRightArrow(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeStripedRightArrowShape2003 stripedRightArrowShape = new ShapeStripedRightArrowShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            stripedRightArrowShape.DrawShapeGraph();
        }

        internal static void DrawRightArrowCallout(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeRightArrowCalloutShape2003 shapeRightArrowCallout = new ShapeRightArrowCalloutShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeRightArrowCallout.DrawShapeGraph();
        }

        internal static void DrawLeftArrowCallout(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLeftArrowCalloutShape2003 shapeLeftArrowCallout = new ShapeLeftArrowCalloutShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeLeftArrowCallout.DrawShapeGraph();
        }

        internal static void DrawUpArrowCallout(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeUpArrowCalloutShape2003 shapeUpArrowCallout = new ShapeUpArrowCalloutShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeUpArrowCallout.DrawShapeGraph();
        }

        internal static void DrawDownArrowCallout(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeDownArrowCalloutShape2003 shapeDownArrowCallout = new ShapeDownArrowCalloutShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeDownArrowCallout.DrawShapeGraph();
        }

        internal static void DrawLeftRightArrowCallout(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLeftRightArrowCalloutShape2003 shapeLeftRightArrowCallout = new ShapeLeftRightArrowCalloutShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeLeftRightArrowCallout.DrawShapeGraph();
        }

        internal static void DrawUpDownArrowCallout(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeUpDownArrowCalloutShape2003 upDownArrowCalloutShape = new ShapeUpDownArrowCalloutShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            upDownArrowCalloutShape.DrawShapeGraph();
        }
    
        
        internal static void DrawQuadArrowCallout(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeQuadArrowCalloutShape2003 quadArrowCalloutShape = new ShapeQuadArrowCalloutShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            quadArrowCalloutShape.DrawShapeGraph();
        }

        internal static void DrawLeftRightUpArrow(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLeftRightUpArrowShape2003 leftRightUpArrowShape = new ShapeLeftRightUpArrowShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            leftRightUpArrowShape.DrawShapeGraph();
        }

        #region Flowchart shapes

        /// <summary>
        /// Flowchart symbols all go through their own Flowchart*Shape2003 classes in the same way;
        /// none of these methods touch g or the shape before delegating.
        /// </summary>
        internal static void DrawFlowChartProcess(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartProcessShape2003 FlowchartProcessShape = new FlowchartProcessShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartProcessShape.DrawShapeGraph();
        }

        internal static void DrawFlowchartCard(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartCardShape2003 FlowchartCardShape = new FlowchartCardShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartCardShape.DrawShapeGraph();
        }

        internal static void DrawFlowchartCollate(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartCollateShape2003 FlowchartCollateShape = new FlowchartCollateShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartCollateShape.DrawShapeGraph();
        }

        internal static void DrawFlowchartData(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartDataShape2003 FlowchartDataShape = new FlowchartDataShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartDataShape.DrawShapeGraph();   
        }

        internal static void DrawFlowchartDelay(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartDelayShape2003 FlowchartDelayShape = new FlowchartDelayShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartDelayShape.DrawShapeGraph();
        }

        internal static void DrawFlowchartDirectAccessStorage(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartDirectAccessStorageShape2003 FlowchartDirectAccessStorageShape = new FlowchartDirectAccessStorageShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartDirectAccessStorageShape.DrawShapeGraph();
        }

        internal static void DrawFlowchartDisplay(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartDisplayShape2003 FlowchartDisplayShape = new FlowchartDisplayShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartDisplayShape.DrawShapeGraph();
        }

        internal static void DrawFlowchartDocument(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartDocumentShape2003 FlowchartDocumentShape = new FlowchartDocumentShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartDocumentShape.DrawShapeGraph();
        }

        internal static void DrawFlowchartInternalStorage(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartInternalStorageShape2003 FlowchartInternalStorageShape = new FlowchartInternalStorageShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartInternalStorageShape.DrawShapeGraph();
        }

        internal static void DrawFlowchartMagneticDisk(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartMagneticDiskShape2003 FlowchartMagneticDiskShape = new FlowchartMagneticDiskShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartMagneticDiskShape.DrawShapeGraph();
        }

        internal static void DrawFlowchartManualInput(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartManualInputShape2003 FlowchartManualInputShape = new FlowchartManualInputShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartManualInputShape.DrawShapeGraph();
        }

        internal static void DrawFlowchartManualOperation(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartManualOperationShape2003 FlowchartManualOperationShape = new FlowchartManualOperationShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartManualOperationShape.DrawShapeGraph();
        }

        internal static void DrawFlowchartMerge(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartMergeShape2003 FlowchartMergeShape = new FlowchartMergeShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartMergeShape.DrawShapeGraph();
        }

        internal static void DrawFlowchartMultidocument(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartMultidocumentShape2003 FlowchartMultiDocumentShape = new FlowchartMultidocumentShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartMultiDocumentShape.DrawShapeGraph();
        }

        internal static void DrawFlowchartOffpageConnector(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartOffpageConnectorShape2003 FlowchartOffpageConnectorShape = new FlowchartOffpageConnectorShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartOffpageConnectorShape.DrawShapeGraph();
        }

        internal static void DrawFlowchartPredefinedProcess(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartPredefinedProcessShape2003 FlowchartPredefinedProcessShape = new FlowchartPredefinedProcessShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartPredefinedProcessShape.DrawShapeGraph();   
        }

        internal static void DrawFlowchartPunchedTape(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartPunchedTapeShape2003 FlowchartPunchedTapeShape = new FlowchartPunchedTapeShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartPunchedTapeShape.DrawShapeGraph();   
        }

        internal static void DrawFlowchartSequentialAccessStorage(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartSequentialAccessStorageShape2003 FlowchartRequenticalStorage = new FlowchartSequentialAccessStorageShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartRequenticalStorage.DrawShapeGraph();
        }

        internal static void DrawFlowchartSort(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartSortShape2003 FlowchartSortShape = new FlowchartSortShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartSortShape.DrawShapeGraph();
        }

        internal static void DrawFlowchartStoredData(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartStoredDataShape2003 FlowchartStoredDataShape = new FlowchartStoredDataShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartStoredDataShape.DrawShapeGraph();
        }

        internal static void DrawFlowchartTerminator(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartTerminatorShape2003 FlowchartTerminatorShape = new FlowchartTerminatorShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartTerminatorShape.DrawShapeGraph();
        }

        internal static void DrawFlowChartOr(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowChartOrShape2003 FlowChartOrShape = new FlowChartOrShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowChartOrShape.DrawShapeGraph();
        }

        internal static void DrawFlowChartSummingJunction(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowChartSummingJunctionShape2003 FlowChartSummingJunctionShape = new FlowChartSummingJunctionShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowChartSummingJunctionShape.DrawShapeGraph();
        }

        internal static void DrawFlowchartDecision(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartDecisionShape2003 Flowchartdecision = new FlowchartDecisionShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            Flowchartdecision.DrawShapeGraph();
        }

        internal static void DrawFlowchartAlternateProcess(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartAlternateProcessShape2003 FlowchartAlternateProcessShape = new FlowchartAlternateProcessShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartAlternateProcessShape.DrawShapeGraph();
        }

        internal static void DrawFlowchartExtract(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartExtractShape2003 FlowchartExtractShape = new FlowchartExtractShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartExtractShape.DrawShapeGraph();
        }

        internal static void DrawFlowchartPreparation(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartPreparationShape2003 FlowchartPreparationShape = new FlowchartPreparationShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartPreparationShape.DrawShapeGraph();
        }

        internal static void DrawFlowchartConnector(AbstractGraphics g, ShapeShape2003 shape)
        {
            FlowchartConnectorShape2003 FlowchartConnectorShape = new FlowchartConnectorShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            FlowchartConnectorShape.DrawShapeGraph();
        }
        #endregion

        /// <summary>
        /// DrawRectangle1 hands the rectangle to ShapeRectangleShape2003, whereas DrawRectangle
        /// above paints the fill, border and text directly.
        /// </summary>
        internal static void DrawRectangle1(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeRectangleShape2003 ShapeRectangleShape = new ShapeRectangleShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            ShapeRectangleShape.DrawShapeGraph();
        }

        internal static void DrawParallelogram(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeParallelogramShape2003 ShapeRectangleShape = new ShapeParallelogramShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            ShapeRectangleShape.DrawShapeGraph();
        }

        internal static void DrawTrapezoid(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeTrapezoidShape2003 shapeTrapezoidShape = new ShapeTrapezoidShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeTrapezoidShape.DrawShapeGraph();
        }

        internal static void DrawDiamond(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeDiamondShape2003 shapeDiamondShape = new ShapeDiamondShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeDiamondShape.DrawShapeGraph();
        }

        internal static void DrawRoundRectangle(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeRoundedRectangleShape2003 shapeRoundedRectangleShape = new ShapeRoundedRectangleShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeRoundedRectangleShape.DrawShapeGraph();
        }

        internal static void DrawOctagon(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeOctagonShape2003 shapeOctagonShape = new ShapeOctagonShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeOctagonShape.DrawShapeGraph();
        }

        internal static void DrawTriangle(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeTriangleShape2003 shapeTriangleShape = new ShapeTriangleShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeTriangleShape.DrawShapeGraph();
        }

        internal static void DrawRightTriangle(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeRightTriangleShape2003 shapeRightTriangleShape = new ShapeRightTriangleShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeRightTriangleShape.DrawShapeGraph();
        }

        /// <summary>
        /// In the same way, DrawShapeOval delegates to ShapeOvalShape2003, while DrawOval draws the
        /// ellipse and its text directly.
        /// </summary>
        internal static void DrawShapeOval(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeOvalShape2003 shapeOvalShape = new ShapeOvalShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeOvalShape.DrawShapeGraph();
        }

        internal static void DrawShapeHexagon(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeHexagonShape2003 shapeHexagonShape = new ShapeHexagonShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeHexagonShape.DrawShapeGraph();
        }

        internal static void DrawCross(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeCrossShape2003 shapeCrossShape = new ShapeCrossShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeCrossShape.DrawShapeGraph();
        }

        internal static void DrawRegularPentagon(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeRegularPentagonShape2003 shapeRegularPentagonShape = new ShapeRegularPentagonShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeRegularPentagonShape.DrawShapeGraph();
        }

        internal static void DrawCan(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeCanShape2003 shapeCanShape = new ShapeCanShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeCanShape.DrawShapeGraph();
        }

        internal static void DrawCube(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeCubeShape2003 shapeCubeShape = new ShapeCubeShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeCubeShape.DrawShapeGraph();
        }

        internal static void DrawBevel(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeBevelShape2003 shapeBevelShape = new ShapeBevelShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeBevelShape.DrawShapeGraph();
        }

        internal static void DrawFoldedCorner(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeFoldedCornerShape2003 shapeFoldedCornerShape2003 = new ShapeFoldedCornerShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeFoldedCornerShape2003.DrawShapeGraph();
        }

        internal static void DrawSmileFace(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeSmileFaceShape2003 shapeSmileFaceShape = new ShapeSmileFaceShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeSmileFaceShape.DrawShapeGraph();
        }

        internal static void DrawDonut(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeDonutShape2003 shapeDonutShape = new ShapeDonutShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeDonutShape.DrawShapeGraph();
        }

        internal static void DrawLightningBolt(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLightningBoltShape2003 shapeLightningBoltShape = new ShapeLightningBoltShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeLightningBoltShape.DrawShapeGraph();
        }

        internal static void DrawSun(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeSunShape2003 shapeSunhape = new ShapeSunShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeSunhape.DrawShapeGraph();
        }

        internal static void DrawPlaque(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapePlaqueShape2003 shapePlaqueShape = new ShapePlaqueShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapePlaqueShape.DrawShapeGraph();
        }

        internal static void DrawLeftBrace(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLeftBraceShape2003 shapeLeftBraceShape = new ShapeLeftBraceShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeLeftBraceShape.DrawShapeGraph();
        }

        internal static void DrawRightBrace(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeRightBraceShape2003 shapeRightBraceShape = new ShapeRightBraceShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeRightBraceShape.DrawShapeGraph();
        }

        internal static void DrawDoubleBrace(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeDoubleBraceShape2003 shapeDoubleBraceShape = new ShapeDoubleBraceShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeDoubleBraceShape.DrawShapeGraph();
        }

        internal static void DrawArc(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeArcShape2003 shapeArcShape = new ShapeArcShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeArcShape.DrawShapeGraph();
        }

        internal static void DrawDoubleBracket(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeDoubleBracketShape2003 shapeDoubleBracketShape = new ShapeDoubleBracketShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeDoubleBracketShape.DrawShapeGraph();
        }

        internal static void DrawUpRibbon(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeUpRibbonShape2003 shapeUpRibbonShape = new ShapeUpRibbonShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeUpRibbonShape.DrawShapeGraph();
        }

        internal static void DrawDownRibbon(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeDownRibbonShape2003 shapeDownRibbonShape = new ShapeDownRibbonShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeDownRibbonShape.DrawShapeGraph();
        }

        internal static void DrawBlockArc(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeBlockArcShape2003 shapeBlockArcShape2003 = new ShapeBlockArcShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeBlockArcShape2003.DrawShapeGraph();
        }

        internal static void DrawMoon(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeMoonShape2003 shapeMoonShape = new ShapeMoonShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeMoonShape.DrawShapeGraph();
        }

        internal static void DrawHeart(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeHeartShape2003 shapeHeartShape = new ShapeHeartShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeHeartShape.DrawShapeGraph();
        }

        internal static void DrawCurvedRightArrow(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeCurvedRightArrowShape2003 curvedRightArrowShape = new ShapeCurvedRightArrowShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            curvedRightArrowShape.DrawShapeGraph();
        }

        internal static void DrawCurvedLeftArrow(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeCurvedLeftArrowShape2003 curvedLeftArrowShape = new ShapeCurvedLeftArrowShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            curvedLeftArrowShape.DrawShapeGraph();
        }

        internal static void DrawCurvedDownArrow(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeCurvedDownArrowShape2003 curvedDownArrowShape = new ShapeCurvedDownArrowShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            curvedDownArrowShape.DrawShapeGraph();
        }

        internal static void DrawCurvedUpArrow(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeCurvedUpArrowShape2003 curvedUpArrowShape = new ShapeCurvedUpArrowShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            curvedUpArrowShape.DrawShapeGraph();
        }

        internal static void DrawCircularArrow(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeCircularArrowShape2003 circularArrowShape = new ShapeCircularArrowShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            circularArrowShape.DrawShapeGraph();
        }

        internal static void DrawNoSymbol(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeNoSymbolShape2003 noSymbolShape = new ShapeNoSymbolShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            noSymbolShape.DrawShapeGraph();
        }

        internal static void DrawLeftBracket(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLeftBracketShape2003 shapeLeftBracketShape = new ShapeLeftBracketShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeLeftBracketShape.DrawShapeGraph();
        }

        internal static void DrawRightBracket(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeRightBracketShape2003 shapeRightBracketShape = new ShapeRightBracketShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeRightBracketShape.DrawShapeGraph();
        }

        internal static void DrawExplosion1(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeExplosion1Shape2003 shapeExplosion1Shape = new ShapeExplosion1Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeExplosion1Shape.DrawShapeGraph();
        }

        internal static void DrawExplosion2(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeExplosion2Shape2003 ShapeExplosion2Shape2003 = new ShapeExplosion2Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            ShapeExplosion2Shape2003.DrawShapeGraph();
        }

        internal static void DrawPointStar4(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapePointStar4Shape2003 shapePointStar4Shape = new ShapePointStar4Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapePointStar4Shape.DrawShapeGraph();
        }

        internal static void DrawPointStar5(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapePointStar5Shape2003 shapePointStar5Shape = new ShapePointStar5Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapePointStar5Shape.DrawShapeGraph();
        }

        internal static void DrawPointStar8(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapePointStar8Shape2003 shapePointStar8Shape = new ShapePointStar8Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapePointStar8Shape.DrawShapeGraph();
        }

        internal static void DrawPointStar16(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapePointStar16Shape2003 shapePointStar16Shape = new ShapePointStar16Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapePointStar16Shape.DrawShapeGraph();
        }

        internal static void DrawPointStar24(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapePointStar24Shape2003 shapePointStar24Shape = new ShapePointStar24Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapePointStar24Shape.DrawShapeGraph();
        }

        internal static void DrawPointStar32(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapePointStar32Shape2003 shapePointStar32Shape = new ShapePointStar32Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapePointStar32Shape.DrawShapeGraph();
        }

        internal static void DrawVerticalScroll(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeVerticalScrollShape2003 shapeVerticalScrollShape = new ShapeVerticalScrollShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeVerticalScrollShape.DrawShapeGraph();
        }

        internal static void DrawHorizontalScroll(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeHorizontalScrollShape2003 shapeHorizontalScrollaShape = new ShapeHorizontalScrollShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeHorizontalScrollaShape.DrawShapeGraph();
        }

        internal static void DrawWave(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeWaveShape2003 shapeWaveShape = new ShapeWaveShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeWaveShape.DrawShapeGraph();
        }

        internal static void DrawDoubleWave(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeDoubleWaveShape2003 shapeDoubleWaveShape = new ShapeDoubleWaveShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeDoubleWaveShape.DrawShapeGraph();
        }

        internal static void DrawUTurnArrow(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeUTurnArrowShape2003 shapeUTurnArrowShape = new ShapeUTurnArrowShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeUTurnArrowShape.DrawShapeGraph();
        }

        internal static void DrawCurvedDownRibbon(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeCurvedDownRibbonShape2003 shapeCurvedDownRibbonShape = new ShapeCurvedDownRibbonShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeCurvedDownRibbonShape.DrawShapeGraph();
        }

        internal static void DrawCurvedUpRibbon(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeCurvedUpRibbonShape2003 shapeCurvedUpRibbonShape = new ShapeCurvedUpRibbonShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeCurvedUpRibbonShape.DrawShapeGraph();
        }

        /// <summary>
        /// Each numbered callout method maps to the class with the same number and wording and adds
        /// nothing beyond constructing it and calling DrawShapeGraph.
        /// </summary>
        internal static void DrawLineCalloutWithBorder1(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLineCalloutWithBorder1Shape2003 shapeLineCalloutWithBorder1Shape = new ShapeLineCalloutWithBorder1Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeLineCalloutWithBorder1Shape.DrawShapeGraph();
        }

        internal static void DrawRectangularCallout(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeRectangularCalloutShape2003 shapeRectangularCallout = new ShapeRectangularCalloutShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeRectangularCallout.DrawShapeGraph();
        }

        internal static void DrawRoundRectangularCallout(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeRoundedRectangularCalloutShape2003 roundedRectangularCallout = new ShapeRoundedRectangularCalloutShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            roundedRectangularCallout.DrawShapeGraph();
        }

        internal static void DrawOvalCallout(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeEllipseCalloutShape2003 shapeEllipseCallout = new ShapeEllipseCalloutShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeEllipseCallout.DrawShapeGraph();
        }

        internal static void DrawCloudCallout(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeCloudCalloutShape2003 shapeCloudCallout = new ShapeCloudCalloutShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeCloudCallout.DrawShapeGraph();
        }

        internal static void DrawLineCalloutWithBorder2(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLineCalloutWithBorder2Shape2003 shapeLineCalloutWithBorder2Shape = new ShapeLineCalloutWithBorder2Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeLineCalloutWithBorder2Shape.DrawShapeGraph();
        }

        internal static void DrawLineCalloutWithBorder3(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLineCalloutWithBorder3Shape2003 shapeLineCalloutWithBorder3Shape = new ShapeLineCalloutWithBorder3Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeLineCalloutWithBorder3Shape.DrawShapeGraph();
        }

        internal static void DrawLineCalloutWithBorder4(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLineCalloutWithBorder4Shape2003 shapeLineCalloutWithBorder4Shape = new ShapeLineCalloutWithBorder4Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeLineCalloutWithBorder4Shape.DrawShapeGraph();
        }

        internal static void DrawLineCallout1BorderandAccentBar(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLineCallout1BorderandAccentBarShape2003 shapeLineCallout1BorderandAccenBarShape = new ShapeLineCallout1BorderandAccentBarShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeLineCallout1BorderandAccenBarShape.DrawShapeGraph();
        }

        internal static void DrawLineCallout2BorderandAccentBar(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLineCallout2BorderandAccentBarShape2003 shapeLineCallout2BorderandAccenBarShape = new ShapeLineCallout2BorderandAccentBarShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeLineCallout2BorderandAccenBarShape.DrawShapeGraph();
        }

        internal static void DrawLineCallout3BorderandAccentBar(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLineCallout3BorderandAccentBarShape2003 shapeLineCallout3BorderandAccenBarShape = new ShapeLineCallout3BorderandAccentBarShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeLineCallout3BorderandAccenBarShape.DrawShapeGraph();
        }

        internal static void DrawLineCallout4BorderandAccentBar(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLineCallout4BorderandAccentBarShape2003 shapeLineCallout4BorderandAccenBarShape = new ShapeLineCallout4BorderandAccentBarShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeLineCallout4BorderandAccenBarShape.DrawShapeGraph();
        }

        internal static void DrawLineCalloutWithAccentBar1(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLineCalloutWithAccentBar1Shape2003 shapeLineCalloutWithAccentBar1Shape = new ShapeLineCalloutWithAccentBar1Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeLineCalloutWithAccentBar1Shape.DrawShapeGraph();
        }

        internal static void DrawLineCalloutWithAccentBar2(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLineCalloutWithAccentBar2Shape2003 shapeLineCalloutWithAccentBar2Shape = new ShapeLineCalloutWithAccentBar2Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeLineCalloutWithAccentBar2Shape.DrawShapeGraph();
        }

        internal static void DrawLineCalloutWithAccentBar3(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLineCalloutWithAccentBar3Shape2003 shapeLineCalloutWithAccentBar3Shape = new ShapeLineCalloutWithAccentBar3Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeLineCalloutWithAccentBar3Shape.DrawShapeGraph();
        }

        internal static void DrawLineCalloutWithAccentBar4(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLineCalloutWithAccentBar4Shape2003 shapeLineCalloutWithAccentBar4Shape = new ShapeLineCalloutWithAccentBar4Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeLineCalloutWithAccentBar4Shape.DrawShapeGraph();
        }

        internal static void DrawLineCalloutNoBorder1(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLineCalloutNoBorder1Shape2003 shapeLineCalloutNoBorder1Shape = new ShapeLineCalloutNoBorder1Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeLineCalloutNoBorder1Shape.DrawShapeGraph();
        }

        internal static void DrawLineCalloutNoBorder2(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLineCalloutNoBorder2Shape2003 shapeLineCalloutNoBorder2Shape = new ShapeLineCalloutNoBorder2Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeLineCalloutNoBorder2Shape.DrawShapeGraph();
        }

        internal static void DrawLineCalloutNoBorder3(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLineCalloutNoBorder3Shape2003 shapeLineCalloutNoBorder3Shape = new ShapeLineCalloutNoBorder3Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeLineCalloutNoBorder3Shape.DrawShapeGraph();
        }

        internal static void DrawLineCalloutNoBorder4(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeLineCalloutNoBorder4Shape2003 shapeLineCalloutNoBorder4Shape = new ShapeLineCalloutNoBorder4Shape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeLineCalloutNoBorder4Shape.DrawShapeGraph();
        }

        /// <summary>
        /// Plain text art is delegated in the same way.
        /// </summary>
        internal static void DrawTextPlainText(AbstractGraphics g, ShapeShape2003 shape)
        {
            ShapeTextPlainTextShape2003 shapeTextPlainTextShape = new ShapeTextPlainTextShape2003(g, shape.X, shape.Y, (ShapeShape2003)shape);
            shapeTextPlainTextShape.DrawShapeGraph();
        }

        /// <summary>
        /// Draws a dialog frame. It paints a light background, or the fill colour when a non-empty
        /// one is set, a border with the line's pen, and a title bar up to 17 units tall with the
        /// caption clipped to it. Hidden shapes and frames with zero width or height draw nothing.
        /// </summary>
        internal static void DrawDialogBox(AbstractGraphics g, ShapeShape2003 shape)
        {
            if (shape.SourceShape.IsHidden || shape.OriginalRect.Width==0 || shape.OriginalRect.Height==0)
            {
                return;
            }
            GraphicsState state = g.Save();
            Color dialogBackColor = Color.FromArgb(240, 240, 240);
            Color dialogTopRectColor = Color.FromArgb(191, 205, 219);
            if (!shape.Fill.IsNoFill)
            {
                // The fill colour replaces the default only when filling is on and the colour is
                // not Color.Empty.
                if (!shape.Fill.FillColor.IsEmpty)
                {
                    dialogBackColor = shape.Fill.FillColor;
                }
            }
            RectangleF dialogRect = shape.OriginalRect;
            g.FillRectangle(new SolidBrush(dialogBackColor), dialogRect.X, dialogRect.Y, dialogRect.Width, dialogRect.Height);
            GarmenixPen pen = UtilShape2003.GetPen(shape.Line);
            g.DrawRectangle(pen, dialogRect.X, dialogRect.Y, dialogRect.Width, dialogRect.Height);

            float height = 17;
            if (dialogRect.Height < height)
            {
                height = dialogRect.Height;
            }
            // The title bar sits one unit above and to the left of the frame's corner. A frame
            // under 17 units high gets a bar as tall as the frame.
            RectangleF topRect = new RectangleF(dialogRect.X - 1, dialogRect.Y - 1, dialogRect.Width, height);
            g.FillRectangle(new SolidBrush(dialogTopRectColor), topRect.X, topRect.Y, topRect.Width, topRect.Height);

            // The clip keeps the caption inside the title bar. Restore at the end removes it,
            // together with anything else changed since Save.
            g.SetClip(topRect);
            UtilShape2003.DrawText(g, shape, topRect, shape.Text,
                shape.TextOrientation, shape.Font, shape.FontColor,
                shape.TextHorizontalAlignment, shape.TextVerticalAlignment);

            g.Restore(state);
        }
    }

}
