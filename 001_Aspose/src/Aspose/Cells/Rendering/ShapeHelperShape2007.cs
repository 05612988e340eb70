/*
 * Renders Excel-style drawing objects onto an AbstractGraphics from a ShapeShape2007, which
 * carries the position, OriginalRect/ActualRect, Fill, Line, Font, text settings and the source
 * worksheet shape. Most autoshape kinds are handed to a per-kind renderer class built at the
 * shape's X and Y, whose DrawShapeGraph does the work. Form controls, pictures, OLE objects,
 * comments and lines are painted here directly, often with fixed pixel sizes and grey palettes.
 * Several routines clear the shape Line's arrowhead styles around a border so UtilShape2007.GetPen
 * builds a cap-free pen, then put them back, and line routines write StartPoint and EndPoint back
 * onto the shape. Flip-and-rotate matrices and connection points are also computed here, always
 * about the shape box's centre.
 */
using System;
using System.Drawing;
using GarmenixPen = Aspose.Cells.Internal.Rendering.GarmenixPen;
using PalArrayUtil = Aspose.Cells.Internal.Porting.PalArrayUtil;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Has no instance fields and every member is static, so the struct only groups drawing
    /// routines keyed by shape kind; nothing is ever created from it.
    /// </summary>
    internal struct ShapeHelperShape2007
    {
            /// <summary>
            /// Paints a text box as a plain rectangle (fill, then border through DrawRectangleBase)
            /// and then draws the text into a rectangle derived from OriginalRect: shrunk by the
            /// border, shifted by an alignment offset and the text frame margins, and stretched to
            /// at least one font height.
            /// </summary>
            internal static void DrawTextBox(AbstractGraphics g, ShapeShape2007 shape)
            {
                //draw rectangle
                ShapeHelperShape2007.DrawRectangleBase(g, shape);
                // RectangleF is a struct, so this is a copy; the Inflate and offsets below change
                // only the local rectangle and never the shape's own OriginalRect.
                RectangleF orignalRect = shape.OriginalRect;
                //keep the rect in rectangle range.
                if (!shape.Line.IsNoLine)
                {
                    // The border stroke is centred on the rectangle edge, so half the weight lies
                    // inside; insetting by half the weight on every side keeps glyphs off the
                    // stroke. With weight 2 the text area loses 1 pixel on each side.
                    orignalRect.Inflate(-shape.Line.Weight / 2, -shape.Line.Weight / 2);
                }
                //draw text
                float xOffSet = UtilShape2007.GetTextOffSetWidth(shape.Font);
                // Left and Top shift the whole rectangle right by xOffSet without changing its
                // width; Bottom and Right instead shorten the width, pulling the right edge in.
                // Any other value, such as Center, leaves the rectangle as it is.
                if (shape.TextHorizontalAlignment == TextAlignmentType.Left ||
                    shape.TextHorizontalAlignment == TextAlignmentType.Top)
                {
                    orignalRect.X += xOffSet;
                }
                else if (shape.TextHorizontalAlignment == TextAlignmentType.Bottom ||
                    shape.TextHorizontalAlignment == TextAlignmentType.Right)
                {
                    orignalRect.Width -= xOffSet;
                }
                // Only the left and top margins of the text frame are applied here, and only as
                // shifts of X and Y; Width and Height are not reduced by them.
                orignalRect.X += (float)shape.TextFrame.LeftMargin;
                orignalRect.Y += (float)shape.TextFrame.TopMargin;
                int fontHeight = shape.Font.Height;
                // A box shorter than one line of text is grown to exactly the font height and
                // moved up by half the difference, so its vertical centre stays put. Example:
                // height 10 and font height 16 give centerAlign 3, so Y moves up 3 and the height
                // becomes 16.
                if (orignalRect.Height < fontHeight)
                {
                    float centerAlign = (fontHeight - orignalRect.Height) / 2;
                    orignalRect = new RectangleF(orignalRect.X,
                        orignalRect.Y - centerAlign,
                        orignalRect.Width,
                        fontHeight);
                }
                // Uses every text attribute of the shape (orientation, font, colour, both
                // alignments, direction), unlike DrawLabel, which forces no rotation, black, and
                // left and top alignment.
                UtilShape2007.DrawText(g, shape, orignalRect, shape.Text,
                    shape.TextOrientation,
                    shape.Font,
                    shape.FontColor,
                    shape.TextHorizontalAlignment,
                    shape.TextVerticalAlignment,
                    shape.TextDirection);
            }

            /// <summary>
            /// Draws a straight line or connector across the shape's bounding box, choosing the
            /// edge or diagonal and its direction from LineDrawType, pulling ends in for open
            /// arrowheads, and storing the drawn end points on the shape for diagonals.
            /// Antialiasing is switched on inside a saved graphics state that is restored at the
            /// end, so the caller's smoothing mode is unchanged afterwards.
            /// </summary>
            private static void DrawLine(AbstractGraphics g, ShapeShape2007 shape)
            {
                System.Drawing.Drawing2D.GraphicsState state = g.Save();
                g.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
                // With no line nothing is drawn, but the state saved above is still restored at
                // the end.
                if (!shape.Line.IsNoLine)
                {
                    GarmenixPen pen = UtilShape2007.GetPen(shape.Line);
                    PointF start, end;
                    // Line weight in points; only open arrowheads use it, pulling that end in by
                    // 0.6 times the weight so the open cap finishes at the intended point.
                    // Example: weight 2.5 gives a shortening of 1.5.
                    double pt = shape.Line.Weight;
                    double shortBeginArrow = 0;
                    // Only ArrowOpen yields a non-zero shortening; None, Arrow, ArrowStealth,
                    // ArrowOval, ArrowDiamond and any style not listed leave the begin point where
                    // it is.
                    switch (shape.Line.BeginheadStyle)
                    {
                        case ArrowheadStyleType.None:
                        case ArrowheadStyleType.Arrow:
                        case ArrowheadStyleType.ArrowStealth:
                            shortBeginArrow = 0;
                            break;
                        case ArrowheadStyleType.ArrowOpen:
                            shortBeginArrow = pt * 0.6f;
                            break;
                        case ArrowheadStyleType.ArrowOval:
                            shortBeginArrow = 0;
                            break;
                        case ArrowheadStyleType.ArrowDiamond:
                            shortBeginArrow = 0;
                            break;
                    }
                    // Same mapping for the end head; the two ends are worked out independently, so
                    // a line can be pulled in at one end only.
                    double shortEndArrow = 0;
                    switch (shape.Line.EndheadStyle)
                    {

                        case ArrowheadStyleType.None:
                        case ArrowheadStyleType.Arrow:
                        case ArrowheadStyleType.ArrowStealth:
                            shortEndArrow = 0;
                            break;
                        case ArrowheadStyleType.ArrowOpen:
                            shortEndArrow = pt * 0.6f;
                            break;
                        case ArrowheadStyleType.ArrowOval:
                            shortEndArrow = 0;
                            break;
                        case ArrowheadStyleType.ArrowDiamond:
                            shortEndArrow = 0;
                            break;
                    }

                    // A zero-width shape is a vertical line from Y down to OriginalRect.Bottom.
                    // LineDrawType 1 or 4 runs top to bottom with the begin shortening at the top;
                    // any other type treats the bottom as the beginning. This branch and the
                    // horizontal one do not update StartPoint and EndPoint.
                    if (shape.Width == 0)
                    {
                        start = new PointF(shape.X, shape.Y);
                        end = new PointF(shape.X, shape.OriginalRect.Bottom);
                        if (shape.LineDrawType == 1 || shape.LineDrawType == 4)
                        {
                            start.Y = (float)(start.Y + shortBeginArrow);
                            end.Y = (float)(end.Y - shortEndArrow);
                            g.DrawLine(pen, start, end);
                        }
                        else
                        {
                            // Here the beginning is at the bottom, so the begin shortening comes
                            // off the bottom point and the end shortening off the top one. The
                            // points are passed as (end, start) so the pen's start cap lands at
                            // the bottom, except for a straight connector inside a group, which is
                            // drawn from top to bottom.
                            end.Y = (float)(end.Y - shortBeginArrow);
                            start.Y = (float)(start.Y + shortEndArrow);
                            if (Aspose.Cells.Drawing.AutoShapeType.StraightConnector == shape.AutoShapeType && shape.IsInGroup)
                            {
                                g.DrawLine(pen, start, end);
                            }
                            else
                            {
                                g.DrawLine(pen, end, start);
                            }
                        }
                    }
                    else if (shape.Height == 0)
                    {
                        // A zero-height shape is a horizontal line from X to X + Width. Types 1
                        // and 2 run left to right; every other type runs right to left, mirrored
                        // the same way as the vertical case.
                        start = new PointF(shape.X, shape.Y);
                        end = new PointF(shape.X + shape.Width, shape.Y);
                        if (shape.LineDrawType == 1 || shape.LineDrawType == 2)
                        {
                            start.X = (float)(start.X + shortBeginArrow);
                            end.X = (float)(end.X - shortEndArrow);
                            g.DrawLine(pen, start, end);
                        }
                        else
                        {
                            end.X = (float)(end.X - shortBeginArrow);
                            start.X = (float)(start.X + shortEndArrow);
                            if (Aspose.Cells.Drawing.AutoShapeType.StraightConnector == shape.AutoShapeType && shape.IsInGroup)
                            {
                                g.DrawLine(pen, start, end);
                            }
                            else
                            {
                                g.DrawLine(pen, end, start);
                            }
                        }
                    }
                    else
                    {
                        // For a diagonal each shortening is split into x and y parts along the box
                        // diagonal by similar triangles. Example: Width 30 and Height 40 give
                        // length 50; a shortening of 3 becomes xs 1.8 and ys 2.4.
                        double length = Math.Sqrt(Math.Pow(shape.Width, 2) + Math.Pow(shape.Height, 2));
                        double xs = shape.Width * shortBeginArrow / length;
                        double ys = shape.Height * shortBeginArrow / length;
                        double xe = shape.Width * shortEndArrow / length;
                        double ye = shape.Height * shortEndArrow / length;
                        // Box corners with y growing downward: p1 top-left, p2 bottom-left, p3
                        // bottom-right, p4 top-right. Each case below moves one corner toward the
                        // other by the x and y shortening parts.
                        PointF p1 = new PointF(shape.X, shape.Y),
                        p2 = new PointF(shape.X, shape.Y + shape.Height),
                        p3 = new PointF(shape.X + shape.Width, shape.Y + shape.Height),
                        p4 = new PointF(shape.X + shape.Width, shape.Y);
                        // A straight connector inside a group runs from p1 to p3 whatever
                        // LineDrawType says, and is drawn with the plain g.DrawLine, so no outer
                        // shadow is rendered for it.
                        if (Aspose.Cells.Drawing.AutoShapeType.StraightConnector == shape.AutoShapeType && shape.IsInGroup)
                        {
                            p1.X = (float)(p1.X + xs);
                            p1.Y = (float)(p1.Y + ys);
                            p3.X = (float)(p3.X - xe);
                            p3.Y = (float)(p3.Y - ye);
                            g.DrawLine(pen, p1, p3);
                            // The shortened end points are stored on the shape, in the same
                            // coordinates the line was drawn in.
                            shape.StartPoint = p1;
                            shape.EndPoint = p3;
                        }
                        else
                        {
                            // LineDrawType picks diagonal and direction: 1 is p1 to p3, 2 is p2 to
                            // p4, 3 is p3 to p1, and any other value is p4 to p2. The begin
                            // shortening always moves the starting corner toward the far one, so
                            // the signs follow the direction of travel; for type 2 the start moves
                            // right and up (x + xs, y - ys).
                            if (shape.LineDrawType == 1)
                            {
                                p1.X = (float)(p1.X + xs);
                                p1.Y = (float)(p1.Y + ys);
                                p3.X = (float)(p3.X - xe);
                                p3.Y = (float)(p3.Y - ye);
                                // Goes through the five-argument DrawLine overload, which first
                                // renders the source shape's outer shadow when there is one and
                                // then draws this segment.
                                ShapeHelperShape2007.DrawLine(g, pen, p1, p3, shape);
                                shape.StartPoint = p1;
                                shape.EndPoint = p3;
                            }
                            else if (shape.LineDrawType == 2)
                            {
                                p2.X = (float)(p2.X + xs);
                                p2.Y = (float)(p2.Y - ys);
                                p4.X = (float)(p4.X - xe);
                                p4.Y = (float)(p4.Y + ye);
                                ShapeHelperShape2007.DrawLine(g, pen, p2, p4, shape);
                                shape.StartPoint = p2;
                                shape.EndPoint = p4;
                            }
                            else if (shape.LineDrawType == 3)
                            {
                                p3.X = (float)(p3.X - xs);
                                p3.Y = (float)(p3.Y - ys);
                                p1.X = (float)(p1.X + xe);
                                p1.Y = (float)(p1.Y + ye);
                                ShapeHelperShape2007.DrawLine(g, pen, p3, p1, shape);
                                shape.StartPoint = p3;
                                shape.EndPoint = p1;
                            }
                            else
                            {
                                p4.X = (float)(p4.X - xs);
                                p4.Y = (float)(p4.Y + ys);
                                p2.X = (float)(p2.X + xe);
                                p2.Y = (float)(p2.Y - ye);
                                ShapeHelperShape2007.DrawLine(g, pen, p4, p2, shape);
                                shape.StartPoint = p4;
                                shape.EndPoint = p2;
                            }
                        }
                    }
                }
                // Undoes the antialiasing switch made at the top of the method.
                g.Restore(state);
            }

            /// <summary>
            /// Draws one segment, first rendering the source shape's outer shadow when one is set
            /// and it does not rotate with the shape. The shadow is painted into a separate
            /// PNG-backed graphics in device pixels, blurred when a blur is set, and composited
            /// under an identity transform; the segment itself is drawn last with the original pen,
            /// on top of its shadow.
            /// </summary>
            internal static void DrawLine(AbstractGraphics g, GarmenixPen pen, PointF ps, PointF pe,
                ShapeShape2007 shape)
            {
                Aspose.Cells.Drawing.OuterShadowEffect ose = shape.SourceShape.ShadowEffect.OuterShadowEffect;
                if (ose != null)
                {
                    // A path holding only this segment has as bounds the box spanned by its two
                    // end points; for a horizontal segment that box has zero height.
                    System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                    path.AddLine(ps, pe);
                    RectangleF pathRect = path.GetBounds();
                    // Caps can reach past the segment's box, so the larger of the two cap sizes is
                    // kept only where it exceeds the segment's extent in that axis; otherwise that
                    // axis falls back to the line weight. Example: a horizontal segment 100 wide
                    // with 6 by 6 caps gives w = line weight (6 is not over 100) and h = 6 (6
                    // exceeds 0).
                    SizeF bi = UtilShape2007.GetPenCustomCapSize(pen.CustomStartCap);
                    SizeF ei = UtilShape2007.GetPenCustomCapSize(pen.CustomEndCap);
                    float w = bi.Width > ei.Width ? bi.Width : ei.Width;
                    float h = bi.Height > ei.Height ? bi.Height : ei.Height;
                    w = w > pathRect.Width ? w : 0;
                    h = h > pathRect.Height ? h : 0;
                    w = w == 0 ? shape.Line.Weight : w;
                    h = h == 0 ? shape.Line.Weight : h;
                    // Growing by half on each side makes the box cover the full stroke or cap
                    // thickness; its corners below decide the size of the shadow bitmap.
                    pathRect.Inflate(w / 2, h / 2);

                    // PointF is a struct, so these arrays hold copies; they are transformed in
                    // place below while ps and pe stay in world coordinates for the final
                    // DrawLine.
                    PointF[] lines = new PointF[]{ps, pe};
                    PointF[] points = new PointF[4];
                    points[0] = new PointF(pathRect.Left, pathRect.Top);
                    points[1] = new PointF(pathRect.Right, pathRect.Top);
                    points[2] = new PointF(pathRect.Right, pathRect.Bottom);
                    points[3] = new PointF(pathRect.Left, pathRect.Bottom);

                    // Distance and blur are stored in points and converted to pixels by DPI / 72.
                    // At 96 DPI a 3 pt distance gives 4 px; a 9 pt blur gives 12 px, divided by 3
                    // to 4, and after adding 0.5 and truncating, 4 is the blur radius.
                    double distance = UnitHelper.DPI * ose.Distance / 72d;
                    float offsetSizeX = (float)ose.Blur * UnitHelper.DPI / 72f / 3f;
                    // With RotWithShape the shape's rotation is subtracted from the shadow angle;
                    // without it the raw angle is used. Only the non-rotating case actually paints
                    // a shadow below.
                    double angle = ose.Angle - shape.SourceShape.RotationAngle;
                    if (!ose.RotWithShape)
                    {
                        angle = ose.Angle;
                    }
                    // Shadow offset from the line: a 4 px distance at 45 degrees gives dx and dy
                    // of about 2.83 each. Positive angles move the shadow right and down because y
                    // grows downward.
                    float dx = (float)(distance * Math.Cos(ShapeMath.ToRadians(angle)));
                    float dy = (float)(distance * Math.Sin(ShapeMath.ToRadians(angle)));

                    if (!ose.RotWithShape)
                    {
                        // The current world transform is applied by hand to the segment and to its
                        // box, putting both in device pixels; that is why the transform is reset
                        // to identity before the shadow bitmap is drawn.
                        System.Drawing.Drawing2D.GraphicsState gs = g.Save();
                        g.Transform.TransformPoints(lines);
                        PointF[] tls = new PointF[lines.Length];
                        for (int i = 0; i < lines.Length; i++)
                        {
                            tls[i] = new PointF(lines[i].X + dx, lines[i].Y + dy);
                        }

                        // The offscreen bitmap's size comes from the bounds of these transformed
                        // corners, taken before the shadow offset is added.
                        g.Transform.TransformPoints(points);
                        PointF[] tps = new PointF[points.Length];
                        for (int i = 0; i < points.Length; i++)
                        {
                            tps[i] = new PointF(points[i].X + dx, points[i].Y + dy);
                        }

                        System.Drawing.Drawing2D.GraphicsPath tempPath = new System.Drawing.Drawing2D.GraphicsPath();
                        tempPath.AddPolygon(points);
                        System.Drawing.RectangleF graphRect = tempPath.GetBounds();
                        int nt = GraphicsFactory.NativeGraphics;
                        // The bitmap is 1.5 times the bounds in each direction, and the
                        // translation puts the bounds' top-left a quarter of their width and
                        // height inside it, leaving that margin for the offset and blurred line.
                        // Example: bounds at (200, 100) sized 80 by 40 give a 120 by 60 bitmap
                        // with tx = -180 and ty = -90.
                        System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, (int)(graphRect.Width * 3 / 2), (int)(graphRect.Height * 3 / 2));
                        // The temporary graphics is of the native kind and takes its image options
                        // and text handler from g; it is disposed after its bitmap has been drawn
                        // onto g.
                        AbstractGraphics g1 = GraphicsFactory.CreateGraphics(nt, rect.Width, rect.Height, System.Drawing.Imaging.ImageFormat.Png, g.GetImageOptions(), null, null, g.GetTextHandler());
                        // Color.Empty has every ARGB component at zero, so this fill leaves the
                        // bitmap fully transparent except where the shadow line is drawn.
                        System.Drawing.Color back = System.Drawing.Color.Empty;
                        g1.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
                        g1.FillRectangle(new System.Drawing.SolidBrush(back), rect);
                        float tx = -graphRect.X + graphRect.Width / 4;
                        float ty = -graphRect.Y + graphRect.Height / 4;
                        g1.TranslateTransform(tx, ty);

                        // Shadow pen: the shadow colour at the line's pen width. Custom caps are
                        // cloned so the shadow pen holds its own cap objects and the original
                        // pen's caps are left untouched.
                        GarmenixPen spen = new GarmenixPen(ose.Color.Color, pen.Width);
                        if (pen.CustomStartCap != null)
                        {
                            spen.CustomStartCap = (System.Drawing.Drawing2D.CustomLineCap)pen.CustomStartCap.Clone();
                        }

                        if (pen.CustomEndCap != null)
                        {
                            spen.CustomEndCap = (System.Drawing.Drawing2D.CustomLineCap)pen.CustomEndCap.Clone();
                        }

                        // Draws the offset segment, which the translation above places inside the
                        // bitmap.
                        g1.DrawLine(spen, tls[0], tls[1]);
                        System.Drawing.Bitmap bm = g1.GetBitmap();
                        System.Drawing.Bitmap srcBm = bm;

                        // The blur runs only for a positive pixel radius; Process may hand back a
                        // different bitmap, so the original is kept in srcBm to dispose it on its
                        // own.
                        if (offsetSizeX > 0)
                        {
                            GaussianBlur gb = new GaussianBlur(bm);

                            bm = gb.Process((int)(offsetSizeX + 0.5));
                        }

                        // With the identity transform the bitmap's pixels line up with device
                        // pixels, and drawing at (-tx, -ty) undoes the offscreen translation. With
                        // tx = -180 the bitmap's left edge lands at x = 180, which is the bounds'
                        // x of 200 less the 20 px margin.
                        g.Transform = new System.Drawing.Drawing2D.Matrix();
                        g.DrawImage(bm, new RectangleF(-tx, -ty, bm.Width, bm.Height), new RectangleF(0, 0, bm.Width, bm.Height), System.Drawing.GraphicsUnit.Pixel);
                        g1.Dispose();
                        // Without a blur srcBm and bm are the same bitmap, so it is disposed only
                        // once.
                        if (!ReferenceEquals(srcBm, bm))
                        {
                            srcBm.Dispose();
                        }
                        bm.Dispose();
                        // Brings back the world transform that was replaced by the identity above.
                        g.Restore(gs);
                    }
                }

                // The segment is drawn in every case, with or without a shadow, in the caller's
                // world transform and with the caller's pen.
                g.DrawLine(pen, ps, pe);
            }

            /// <summary>
            /// Rotates the world transform about the centre of a box at (X, Y) sized like
            /// OriginalRect: translate to the centre, rotate, translate back. A box at (10, 20)
            /// sized 40 by 20 pivots on (30, 30).
            /// </summary>
            private static void Rotate(AbstractGraphics g, ShapeShape2007 shape)
            {
                RectangleF rectangle = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width,
                    shape.OriginalRect.Height);
                PointF center = new PointF(rectangle.X + rectangle.Width / 2,
                    rectangle.Y + rectangle.Height / 2);

                g.TranslateTransform(center.X, center.Y);
                g.RotateTransform((float) shape.Rotation);
                g.TranslateTransform(-center.X, -center.Y);
            }

            /// <summary>
            /// Same end-point choice and open-arrow shortening as the private DrawLine, but it
            /// neither saves state nor turns on antialiasing, has no grouped straight-connector
            /// case and renders no shadow; every branch calls g.DrawLine directly. As there, only
            /// the diagonal branch stores StartPoint and EndPoint.
            /// </summary>
            internal static void DrawLineTo(AbstractGraphics g, ShapeShape2007 shape)
            {
                if (!shape.Line.IsNoLine)
                {
                    GarmenixPen pen = UtilShape2007.GetPen(shape.Line);
                    PointF start, end;
                    double pt = shape.Line.Weight;
                    double shortBeginArrow = 0;
                    // Only ArrowOpen pulls the begin point in, by 0.6 times the line weight; every
                    // other style leaves it at zero.
                    switch (shape.Line.BeginheadStyle)
                    {
                        case ArrowheadStyleType.None:
                        case ArrowheadStyleType.Arrow:
                        case ArrowheadStyleType.ArrowStealth:
                            shortBeginArrow = 0;
                            break;
                        case ArrowheadStyleType.ArrowOpen:
                            shortBeginArrow = pt * 0.6f;
                            break;
                        case ArrowheadStyleType.ArrowOval:
                            shortBeginArrow = 0;
                            break;
                        case ArrowheadStyleType.ArrowDiamond:
                            shortBeginArrow = 0;
                            break;
                    }
                    double shortEndArrow = 0;
                    // Same rule for the end head, independent of the begin head.
                    switch (shape.Line.EndheadStyle)
                    {

                        case ArrowheadStyleType.None:
                        case ArrowheadStyleType.Arrow:
                        case ArrowheadStyleType.ArrowStealth:
                            shortEndArrow = 0;
                            break;
                        case ArrowheadStyleType.ArrowOpen:
                            shortEndArrow = pt * 0.6f;
                            break;
                        case ArrowheadStyleType.ArrowOval:
                            shortEndArrow = 0;
                            break;
                        case ArrowheadStyleType.ArrowDiamond:
                            shortEndArrow = 0;
                            break;
                    }

                    // Vertical case: types 1 and 4 draw downward; any other type draws from the
                    // bottom up, after moving the bottom point up by the begin shortening.
                    if (shape.Width == 0)
                    {
                        start = new PointF(shape.X, shape.Y);
                        end = new PointF(shape.X, shape.OriginalRect.Bottom);
                        if (shape.LineDrawType == 1 || shape.LineDrawType == 4)
                        {
                            start.Y = (float)(start.Y + shortBeginArrow);
                            end.Y = (float)(end.Y - shortEndArrow);
                            g.DrawLine(pen, start, end);
                        }
                        else
                        {
                            end.Y = (float)(end.Y - shortBeginArrow);
                            start.Y = (float)(start.Y + shortEndArrow);
                            g.DrawLine(pen, end, start);
                        }
                    }
                    else if (shape.Height == 0)
                    {
                        // Horizontal case: types 1 and 2 draw left to right; any other type draws
                        // right to left, with the begin shortening taken off the right end.
                        start = new PointF(shape.X, shape.Y);
                        end = new PointF(shape.X + shape.Width, shape.Y);
                        if (shape.LineDrawType == 1 || shape.LineDrawType == 2)
                        {
                            start.X = (float)(start.X + shortBeginArrow);
                            end.X = (float)(end.X - shortEndArrow);
                            g.DrawLine(pen, start, end);
                        }
                        else
                        {
                            end.X = (float)(end.X - shortBeginArrow);
                            start.X = (float)(start.X + shortEndArrow);
                            g.DrawLine(pen, end, start);
                        }
                    }
                    else
                    {
                        // Same similar-triangle split as in DrawLine: each shortening is divided
                        // along the diagonal in the ratio Width : Height over the diagonal's
                        // length.
                        double length = Math.Sqrt(Math.Pow(shape.Width, 2) + Math.Pow(shape.Height, 2));
                        double xs = shape.Width * shortBeginArrow / length;
                        double ys = shape.Height * shortBeginArrow / length;
                        double xe = shape.Width * shortEndArrow / length;
                        double ye = shape.Height * shortEndArrow / length;
                        PointF p1 = new PointF(shape.X, shape.Y),
                        p2 = new PointF(shape.X, shape.Y + shape.Height),
                        p3 = new PointF(shape.X + shape.Width, shape.Y + shape.Height),
                        p4 = new PointF(shape.X + shape.Width, shape.Y);

                        // LineDrawType maps to corners and direction exactly as in DrawLine: 1 is
                        // p1 to p3, 2 is p2 to p4, 3 is p3 to p1, others p4 to p2.
                        if (shape.LineDrawType == 1)
                        {
                            p1.X = (float)(p1.X + xs);
                            p1.Y = (float)(p1.Y + ys);
                            p3.X = (float)(p3.X - xe);
                            p3.Y = (float)(p3.Y - ye);
                            g.DrawLine(pen, p1, p3);
                            shape.StartPoint = p1;
                            shape.EndPoint = p3;

                        }
                        else if (shape.LineDrawType == 2)
                        {
                            p2.X = (float)(p2.X + xs);
                            p2.Y = (float)(p2.Y - ys);
                            p4.X = (float)(p4.X - xe);
                            p4.Y = (float)(p4.Y + ye);
                            g.DrawLine(pen, p2, p4);
                            shape.StartPoint = p2;
                            shape.EndPoint = p4;
                        }
                        else if (shape.LineDrawType == 3)
                        {
                            p3.X = (float)(p3.X - xs);
                            p3.Y = (float)(p3.Y - ys);
                            p1.X = (float)(p1.X + xe);
                            p1.Y = (float)(p1.Y + ye);
                            g.DrawLine(pen, p3, p1);
                            shape.StartPoint = p3;
                            shape.EndPoint = p1;
                        }
                        else
                        {
                            p4.X = (float)(p4.X - xs);
                            p4.Y = (float)(p4.Y + ys);
                            p2.X = (float)(p2.X + xe);
                            p2.Y = (float)(p2.Y - ye);
                            g.DrawLine(pen, p4, p2);
                            shape.StartPoint = p4;
                            shape.EndPoint = p2;
                        }
                    }
                }
            }

            /// <summary>
            /// Draws the connector as an oval with no arrowheads on its outline. Both head styles
            /// are cleared on the shape's Line before DrawOval and put back after it, so the Line
            /// leaves this method with the styles it came in with.
            /// </summary>
            internal static void DrawFlowChartConnector(AbstractGraphics g, ShapeShape2007 shape)
            {
                ArrowheadStyleType begin = shape.Line.BeginheadStyle;
                ArrowheadStyleType end = shape.Line.EndheadStyle;
                shape.Line.BeginheadStyle = ArrowheadStyleType.None;
                shape.Line.EndheadStyle = ArrowheadStyleType.None;
                //draw circle
                ShapeHelperShape2007.DrawOval(g, shape);
                shape.Line.BeginheadStyle = begin;
                shape.Line.EndheadStyle = end;
            }

            /// <summary>
            /// Hidden shapes and an OriginalRect with zero width or height draw nothing; otherwise
            /// the oval renderer built at (X, Y) does all the drawing.
            /// </summary>
            internal static void DrawOval(AbstractGraphics g, ShapeShape2007 shape)
            {
                if (shape.SourceShape.IsHidden || shape.OriginalRect.Width == 0 || shape.OriginalRect.Height == 0)
                {
                    return;
                }

                ShapeOvalShape2007 oval = new ShapeOvalShape2007(g, shape.X, shape.Y, shape);
                oval.DrawShapeGraph();
            }

            /// <summary>
            /// Same guard as DrawOval (hidden, or zero width or height), then the slicer renderer
            /// draws the shape.
            /// </summary>
            internal static void DrawSlicer(AbstractGraphics g, ShapeShape2007 shape)
            {
                if (shape.SourceShape.IsHidden || shape.OriginalRect.Width == 0 || shape.OriginalRect.Height == 0)
                {
                    return;
                }

                ShapeSlicerShape2007 oval = new ShapeSlicerShape2007(g, shape.X, shape.Y, shape);
                oval.DrawShapeGraph();
            }

            /// <summary>
            /// Same guard again, then the timeline renderer draws the shape.
            /// </summary>
            internal static void DrawTimeline(AbstractGraphics g, ShapeShape2007 shape)
            {
                if (shape.SourceShape.IsHidden || shape.OriginalRect.Width == 0 || shape.OriginalRect.Height == 0)
                {
                    return;
                }

                ShapeTimelineShape2007 oval = new ShapeTimelineShape2007(g, shape.X, shape.Y, shape);
                oval.DrawShapeGraph();
            }

            /// <summary>
            /// Draws text only, with no fill or border, and with fixed settings: no rotation,
            /// black, left and top alignment, plus the shape's own font and direction.
            /// </summary>
            internal static void DrawLabel(AbstractGraphics g, ShapeShape2007 shape)
            {
                RectangleF rect = shape.OriginalRect;
                int fontHeight = shape.Font.Height;
                // A box shorter than the font is grown to the font height around the same centre:
                // height 12 with font height 20 moves Y up by 4 and sets the height to 20.
                if (rect.Height < fontHeight)
                {
                    float centerAlign = (fontHeight - rect.Height) / 2;
                    rect = new RectangleF(rect.X,
                        rect.Y - centerAlign,
                        rect.Width,
                        fontHeight);
                }
                UtilShape2007.DrawText(g, shape, rect, shape.Text,
                    TextOrientationType.NoRotation,
                    shape.Font,
                    Color.Black,
                    TextAlignmentType.Left,
                    TextAlignmentType.Top,
                    shape.TextDirection);
            }

            /// <summary>
            /// Draws a group box frame whose top edge is broken by the caption: a path of five
            /// segments (top-left stub, left side, bottom, right side, top-right stub) in a
            /// one-pixel black pen, then the caption centred on the top edge.
            /// </summary>
            internal static void DrawGroupBox(AbstractGraphics g, ShapeShape2007 shape)
            {
                // bl is the fixed length of the top-left stub, which is also where the caption
                // starts; br is the length of the top-right stub.
                float bl = 8;
                float br = 8;
                GarmenixPen pen = new GarmenixPen(System.Drawing.Color.Black);
                SizeF textSize = g.MeasureString(shape.Text, shape.Font);
                System.Drawing.RectangleF rect = new System.Drawing.RectangleF(shape.X, shape.Y, shape.Width,
                    shape.Height);
                // When the caption fits, the right stub is lengthened to meet the caption's end.
                // Example: width 100 and caption width 40 give br = 52, so the top-right stub runs
                // from the right corner back to X + 48, which is X + 8 + 40. A caption that does
                // not fit keeps both stubs at 8 pixels.
                if (textSize.Width + bl + br <= shape.Width)
                {
                    br = shape.Width - bl - textSize.Width;
                }

                System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                path.AddLine(rect.X, rect.Y, rect.X + bl, rect.Y);
                // The left, bottom and right segments stop at Bottom - 1, keeping the bottom line
                // inside the box height.
                path.AddLine(rect.X, rect.Y, rect.X, rect.Bottom - 1);
                path.AddLine(rect.X, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
                path.AddLine(rect.Right, rect.Bottom - 1, rect.Right, rect.Y);
                path.AddLine(rect.Right, rect.Y, rect.Right - br, rect.Y);

                g.DrawPath(pen, path);
                // The caption box starts right after the left stub and is raised by half the text
                // height, so the text sits centred on the top edge line.
                RectangleF spacing = new RectangleF(rect.X + bl, rect.Y - textSize.Height / 2, textSize.Width,
                    textSize.Height);
                UtilShape2007.DrawText(g, shape, spacing, shape.Text,
                    shape.TextOrientation,
                    shape.Font,
                    shape.FontColor,
                    shape.TextHorizontalAlignment,
                    shape.TextVerticalAlignment,
                    shape.TextDirection);
            }

            /// <summary>
            /// Draws a push button: a background in the system control colour, a bevel from three
            /// paths, then the caption clipped to the button.
            /// </summary>
            internal static void DrawButton(AbstractGraphics g, ShapeShape2007 shape)
            {
                System.Drawing.Color backgroundColor = KnownColorUtil.Control;
                System.Drawing.Color shadowColor = KnownColorUtil.ControlDark;
                System.Drawing.Color edgeColor = System.Drawing.Color.White;
                System.Drawing.Color edgeColors = System.Drawing.Color.Black;
                RectangleF rectf = shape.OriginalRect;
                g.FillRectangle(new System.Drawing.SolidBrush(backgroundColor), rectf.X, rectf.Y, rectf.Width,
                    rectf.Height);

                System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                // Inner shadow one pixel inside the bottom and right edges, in the dark control
                // colour.
                path.AddLine(rectf.X + 1f, rectf.Bottom - 1f, rectf.Right - 1, rectf.Bottom - 1);
                path.AddLine(rectf.Right - 1, rectf.Y + 1, rectf.Right - 1, rectf.Bottom - 1);
                g.DrawPath(new GarmenixPen(shadowColor), path);

                System.Drawing.Drawing2D.GraphicsPath path1 = new System.Drawing.Drawing2D.GraphicsPath();
                // Top and left edges are white; the outer bottom and right edges are then drawn
                // black, so light and dark sides give a raised look.
                path1.AddLine(rectf.X, rectf.Y, rectf.Right, rectf.Y);
                path1.AddLine(rectf.X, rectf.Y, rectf.X, rectf.Bottom);
                g.DrawPath(new GarmenixPen(edgeColor), path1);

                System.Drawing.Drawing2D.GraphicsPath path2 = new System.Drawing.Drawing2D.GraphicsPath();
                path2.AddLine(rectf.X, rectf.Bottom, rectf.Right, rectf.Bottom);
                path2.AddLine(rectf.Right, rectf.Y, rectf.Right, rectf.Bottom);
                g.DrawPath(new GarmenixPen(edgeColors), path2);

                // The clip is set inside a saved state, so long captions are cut at the button
                // edge and the caller's clip comes back afterwards.
                System.Drawing.Drawing2D.GraphicsState state = g.Save();
                g.SetClip(shape.OriginalRect);
                UtilShape2007.DrawText(g, shape, shape.OriginalRect, shape.Text,
                    shape.TextOrientation,
                    shape.Font,
                    shape.FontColor,
                    shape.TextHorizontalAlignment,
                    shape.TextVerticalAlignment,
                    shape.TextDirection);
                g.Restore(state);
            }

            /// <summary>
            /// Draws a checkbox ActiveX control, returning early when the control is not visible.
            /// Drawing happens in the control's own pixel size and is scaled onto the shape's box,
            /// so the fixed sizes below (3 px offset, 10 px box) are in control pixels.
            /// </summary>
            internal static void DrawCheckBoxActiveX(AbstractGraphics g, ShapeShape2007 shape)
            {
                Aspose.Cells.Drawing.ActiveXControls.CheckBoxActiveXControl cb =
                    (Aspose.Cells.Drawing.ActiveXControls.CheckBoxActiveXControl)shape.SourceShape.ActiveXControl;
                if (!cb.IsVisible)
                {
                    return;
                }

                System.Drawing.Drawing2D.GraphicsState state = g.Save();
                // OLE colours are converted and forced to full alpha, so any alpha in the
                // converted colour is ignored.
                Color back = Color.FromArgb(255,
                    Aspose.Cells.Drawing.ColorHelper.FromOleColor(cb.BackOleColor));
                Color fore = Color.FromArgb(255,
                    Aspose.Cells.Drawing.ColorHelper.FromOleColor(cb.ForeOleColor));
                // Control size in points is turned into pixels with CellsHelper.DPI / 72. Example:
                // a 72 pt wide control at 96 DPI is 96 px; drawn into a shape 48 px wide, ratioW
                // is 0.5.
                float bw = (float)(cb.Width * CellsHelper.DPI / 72);
                float bh = (float)(cb.Height * CellsHelper.DPI / 72);

                float ratioW = shape.Width / bw;
                float ratioH = shape.Height / bh;
                // Translate and then scale, so the control's coordinates from (0, 0) to (bw, bh)
                // map onto the shape's box at (X, Y).
                g.TranslateTransform(shape.X, shape.Y);
                g.ScaleTransform(ratioW, ratioH);
                //Draw backgroundColor
                System.Drawing.RectangleF cRect = new RectangleF(0, 0, bw, bh);
                System.Drawing.Brush backBrush = new System.Drawing.SolidBrush(back);
                g.FillRectangle(backBrush, cRect);
                //Left check rect
                float offX = 3;
                float rw = 10;
                // The box is 10 by 10, 3 pixels from the left and centred vertically: with bh = 20
                // its top is at 5.
                System.Drawing.RectangleF checkRect = new RectangleF(cRect.X + offX,
                    cRect.Y + (cRect.Height - rw) / 2, 10, 10);
                System.Drawing.Brush brush = new System.Drawing.SolidBrush(System.Drawing.Color.White);
                g.FillRectangle(brush, checkRect.X , checkRect.Y , checkRect.Width , checkRect.Height);
                
                // A light outline at whole-pixel positions, then darker lines one pixel inside
                // along the top and left, then mid-grey lines on the top and left edges
                // themselves, which gives a sunken box.
                Color wfore =Color.FromArgb(255,227,227,227);
                g.DrawRectangle(new GarmenixPen(wfore, 1), (int)checkRect.X,
                    (int)checkRect.Y, (int)checkRect.Width, (int)checkRect.Height);
                Color wfore1 = Color.FromArgb(255,105,105,105);
                g.DrawLine(new GarmenixPen(wfore1, 1),
                    new PointF(checkRect.Right - 1, checkRect.Y + 1),
                    new PointF(checkRect.X + 1, checkRect.Y + 1));
                g.DrawLine(new GarmenixPen(wfore1, 1),
                    new PointF(checkRect.X + 1, checkRect.Y + 1),
                    new PointF(checkRect.X + 1, checkRect.Bottom - 1));
                wfore1 = Color.FromArgb(255,160,160,160);
                g.DrawLine(new GarmenixPen(wfore1, 1),
                    new PointF(checkRect.Right, checkRect.Y),
                    new PointF(checkRect.X, checkRect.Y));
                g.DrawLine(new GarmenixPen(wfore1, 1),
                    new PointF(checkRect.X, checkRect.Y),
                    new PointF(checkRect.X, checkRect.Bottom));
                //Draw check mask
                if (cb.Value == Aspose.Cells.Drawing.CheckValueType.Checked)
                {
                    // The mark is a two-segment polyline, from (2, 4) to (4, 8) to (9, 2) relative
                    // to the box corner, drawn with a 1.5 px black pen; only the Checked value
                    // gets it.
                    System.Drawing.Drawing2D.GraphicsPath checkPath = new System.Drawing.Drawing2D.GraphicsPath();
                    checkPath.AddLine(new PointF(checkRect.X + 2, checkRect.Y + 4),
                        new PointF(checkRect.X + 4, checkRect.Y + 8));
                    checkPath.AddLine(new PointF(checkRect.X + 4, checkRect.Y + 8),
                        new PointF(checkRect.X + 9, checkRect.Y + 2));
                    g.DrawPath(new GarmenixPen(Color.Black, 1.5f), checkPath);
                }

                //Draw Caption Text
                String caption = cb.Caption;
                // Caption layout: the first character gives a minimum width and height, the
                // caption is measured in that box with typographic formatting, and it is placed
                // after the check box plus a font-based gap.
                if (!String.IsNullOrEmpty(caption))
                {
                    System.Drawing.StringFormat format =
                        new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);

                    // The measuring width is the shape width plus 1, raised to the first
                    // character's width if that is wider, so the measuring box is never narrower
                    // than one glyph.
                    float w = shape.Width + 1;
                    String defaultText = "a";
                    if (caption.Length > 0)
                    {
                        defaultText = caption.Substring(0, 1);
                    }

                    ImageOrPrintOptions options = new ImageOrPrintOptions();
                    // The font is built from the control's font settings with default image
                    // options, not from shape.Font.
                    System.Drawing.Font font = UtilDrawing.ToFont(caption, cb.Font, options, null);
                    System.Drawing.SizeF size = g.MeasureString(defaultText, font);
                    if (w < size.Width)
                    {
                        w = size.Width;
                    }

                    // Measuring height is the shape height less 10, but never less than one line,
                    // i.e. the first character's height.
                    float h = shape.Height - 10;
                    if (h <= size.Height)
                    {
                        h = size.Height;
                    }

                    SizeF initSize = new SizeF(w, h);
                    SizeF tsize = g.MeasureString(caption, font, initSize, format);
                    int gap = UtilDrawing.GetTextSpan(g, font);
                    // The text box reaches from after the gap to the control's right edge, unless
                    // the measured caption is wider; then the measured width is used and the box
                    // can run past the edge.
                    float tw = cRect.Right - (checkRect.Right + gap);
                    if (tw < tsize.Width)
                    {
                        tw = tsize.Width;
                    }

                    // The text box is as tall as the measured caption, centred vertically in the
                    // control, with 0.5 added to its height.
                    System.Drawing.RectangleF ftRect = new System.Drawing.RectangleF(checkRect.Right + gap,
                        cRect.Y + (cRect.Height - tsize.Height) / 2, tw, tsize.Height);
                    ftRect.Height = ftRect.Height + 0.5f;
                    UtilShape2007.DrawText(g, shape, ftRect, caption,
                        shape.TextOrientation,
                        font,
                        fore,
                        shape.TextHorizontalAlignment,
                        shape.TextVerticalAlignment,
                        shape.TextDirection);
                }

                // Undoes the translate and scale, and anything else changed since the save.
                g.Restore(state);
            }

            /// <summary>
            /// Draws a checkbox or radio button form control: fill, border, the left icon, then the
            /// caption with the same layout rules as DrawCheckBoxActiveX but with a 5 pixel icon
            /// offset and no scaling.
            /// </summary>
            internal static void DrawCheckBoxAndRadioButton(AbstractGraphics g, ShapeShape2007 shape)
            {
                System.Drawing.RectangleF rect = new System.Drawing.RectangleF(shape.X, shape.Y, shape.Width,
                    shape.Height);
                System.Drawing.Drawing2D.GraphicsState state = null;
                bool needResotre = false;
                //Fill rect 
                if (!shape.Fill.IsNoFill)
                {
                    System.Drawing.Brush brush = UtilShape2007.GetFillBrush(shape.Fill, rect);
                    g.FillRectangle(brush, rect);
                }

                // With no fill and outside a chart, text is rendered with antialiasing inside a
                // saved state; needResotre records that, because state is only saved in this case
                // and must only be restored then.
                if (shape.Fill.IsNoFill && !shape.SourceShape.IsInChart)
                {
                    state = g.Save();
                    needResotre = true;
                    g.SetTextRenderingHint(System.Drawing.Text.TextRenderingHint.AntiAlias, false);
                }

                //Draw boarder
                if (!shape.Line.IsNoLine)
                {
                    // Arrowheads are cleared so the border pen has no caps, and restored
                    // afterwards. The box is inflated by half the weight so the stroke lies
                    // outside it: weight 2 turns a 100 by 20 box into a 102 by 22 outline starting
                    // one pixel up and left.
                    ArrowheadStyleType begin = shape.Line.BeginheadStyle;
                    ArrowheadStyleType end = shape.Line.EndheadStyle;
                    shape.Line.BeginheadStyle = ArrowheadStyleType.None;
                    shape.Line.EndheadStyle = ArrowheadStyleType.None;
                    GarmenixPen pen = UtilShape2007.GetPen(shape.Line);
                    System.Drawing.RectangleF lr = new System.Drawing.RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
                    lr.Inflate(shape.Line.Weight / 2, shape.Line.Weight / 2);
                    g.DrawRectangle(pen, lr.X, lr.Y, lr.Width, lr.Height);
                    shape.Line.BeginheadStyle = begin;
                    shape.Line.EndheadStyle = end;
                }


                // ActiveX shapes pick the icon from the control's type, other shapes from the
                // shape's type; any other type gets no icon.
                if (shape.IsActiveXControl)
                {
                    if (shape.SourceShape.ActiveXControl.Type == Aspose.Cells.Drawing.ActiveXControls.ControlType.CheckBox)
                    {
                        ShapeHelperShape2007.DrawCheckBox(g, shape, rect);
                    }
                    else if (shape.SourceShape.ActiveXControl.Type == Aspose.Cells.Drawing.ActiveXControls.ControlType.RadioButton)
                    {
                        ShapeHelperShape2007.DrawRadioButton(g, shape, rect);
                    }
                }
                else
                {
                    //Draw Left Icon
                    if (shape.Type == ShapeType.CheckBox)
                    {
                        ShapeHelperShape2007.DrawCheckBox(g, shape, rect);
                    }
                    else if (shape.Type == ShapeType.RadioButton)
                    {
                        ShapeHelperShape2007.DrawRadioButton(g, shape, rect);
                    }
                }

                //Draw Text
                if (!String.IsNullOrEmpty(shape.Text))
                {
                    // The 10 by 10 icon box, 5 px from the left and centred vertically, is worked
                    // out again here only to find where the text starts.
                    float offX = 5;
                    float rw = 10;
                    System.Drawing.RectangleF checkRect = new RectangleF(rect.X + offX,
                        rect.Y + (rect.Height - rw) / 2, 10, 10);
                    System.Drawing.StringFormat format =
                        new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);

                    // Same measuring rules as in DrawCheckBoxActiveX: at least one glyph wide and
                    // at least one line high, using shape.Font.
                    float w = shape.Width + 1;
                    String defaultText = "a";
                    if (shape.Text.Length > 0)
                    {
                        defaultText = shape.Text.Substring(0, 1);
                    }

                    System.Drawing.SizeF size = g.MeasureString(defaultText, shape.Font);
                    if (w < size.Width)
                    {
                        w = size.Width;
                    }

                    float h = shape.Height - 10;
                    if (h <= size.Height)
                    {
                        h = size.Height;
                    }

                    SizeF initSize = new SizeF(w, h);
                    SizeF tsize = g.MeasureString(shape.Text, shape.Font, initSize, format);
                    int gap = UtilDrawing.GetTextSpan(g, shape.Font);
                    // Text width reaches the control's right edge, or the measured caption width
                    // if that is larger.
                    float tw = rect.Right - (checkRect.Right + gap);
                    if (tw < tsize.Width)
                    {
                        tw = tsize.Width;
                    }

                    System.Drawing.RectangleF ftRect = new System.Drawing.RectangleF(checkRect.Right + gap,
                        rect.Y + (rect.Height - tsize.Height) / 2, tw, tsize.Height);
                    // Half a pixel of extra height is added to the measured text height before
                    // drawing.
                    ftRect.Height = ftRect.Height + 0.5f;
                    UtilShape2007.DrawText(g, shape, ftRect, shape.Text,
                        shape.TextOrientation,
                        shape.Font,
                        shape.FontColor,
                        shape.TextHorizontalAlignment,
                        shape.TextVerticalAlignment,
                        shape.TextDirection);
                }

                // Restores only when the state was saved above for the antialiased text.
                if (needResotre)
                {
                    g.Restore(state);
                }
            }

            /// <summary>
            /// Draws the checkbox icon: a white 10 by 10 box, 5 pixels in and centred vertically,
            /// with a check mark for Checked or a 50% hatch for Mixed, outlined in black. The clip
            /// keeps the icon inside small controls.
            /// </summary>
            private static void DrawCheckBox(AbstractGraphics g, ShapeShape2007 shape, System.Drawing.RectangleF rect)
            {
                System.Drawing.Drawing2D.GraphicsState state = g.Save();
                System.Drawing.RectangleF clipRectf = new System.Drawing.RectangleF(rect.X, rect.Y, rect.Width,
                    rect.Height);
                // Non-positive sizes are replaced by 0.01 so SetClip gets a rectangle of positive
                // size; with such a sliver almost nothing of the icon shows.
                if (clipRectf.Width <= 0)
                {
                    clipRectf.Width = 0.01f;
                }

                if (clipRectf.Height <= 0)
                {
                    clipRectf.Height = 0.01f;
                }

                g.SetClip(clipRectf);
                //Draw the check rect
                float offX = 5;
                float rw = 10;
                System.Drawing.RectangleF checkRect = new System.Drawing.RectangleF(rect.X + offX,
                    rect.Y + (rect.Height - rw) / 2, 10, 10);
                System.Drawing.Brush brush = new System.Drawing.SolidBrush(System.Drawing.Color.White);
                g.FillRectangle(brush, checkRect.X, checkRect.Y, checkRect.Width, checkRect.Height);
                if (shape.OptionsType == OptionsType.Checked)
                {
                    System.Drawing.Drawing2D.GraphicsPath checkPath = new System.Drawing.Drawing2D.GraphicsPath();
                    // The check mark runs from (3, 6) to (5, 8) to (7, 4) relative to the box
                    // corner, in a one-pixel black pen.
                    checkPath.AddLine(new PointF(checkRect.X + 3, checkRect.Y + 6),
                        new PointF(checkRect.X + 5, checkRect.Y + 8));
                    checkPath.AddLine(new PointF(checkRect.X + 5, checkRect.Y + 8),
                        new PointF(checkRect.X + 7, checkRect.Y + 4));
                    g.DrawPath(new GarmenixPen(System.Drawing.Color.Black), checkPath);
                }
                else
                {
                    // Mixed fills the box with a black-on-white 50% hatch; unchecked leaves it
                    // plain white.
                    if (shape.OptionsType == OptionsType.Mixed)
                    {
                        System.Drawing.Brush sb = new Aspose.Cells.Internal.Rendering.GarmenixHatchBrush(
                            System.Drawing.Drawing2D.HatchStyle.Percent50, Color.Black,
                            Color.White);
                        g.FillRectangle(sb, checkRect.X, checkRect.Y, checkRect.Width, checkRect.Height);
                    }
                }

                // The outline is drawn after the fill and hatch, so it covers their edges.
                g.DrawRectangle(new GarmenixPen(System.Drawing.Color.Black), checkRect.X,
                    checkRect.Y,
                    checkRect.Width, checkRect.Height);
                g.Restore(state);
            }

            /// <summary>
            /// Draws the radio icon: a black circle, a white disc inset by one pixel, and a black
            /// dot when checked, inside a clip to the control built the same way as in
            /// DrawCheckBox.
            /// </summary>
            private static void DrawRadioButton(AbstractGraphics g, ShapeShape2007 shape, System.Drawing.RectangleF rect)
            {
                System.Drawing.Drawing2D.GraphicsState state = g.Save();
                System.Drawing.RectangleF clipRectf = new System.Drawing.RectangleF(rect.X, rect.Y, rect.Width,
                    rect.Height);
                if (clipRectf.Width <= 0)
                {
                    clipRectf.Width = 0.01f;
                }

                if (clipRectf.Height <= 0)
                {
                    clipRectf.Height = 0.01f;
                }

                g.SetClip(clipRectf);
                //Draw the check rect
                float offX = 5;
                float rw = 10;
                System.Drawing.RectangleF checkRect = new System.Drawing.RectangleF(rect.X + offX,
                    rect.Y + (rect.Height - rw) / 2, 10, 10);
                // A pie with a 360 degree sweep gives the full circle outline.
                g.DrawPie(new GarmenixPen(System.Drawing.Color.Black), checkRect.X, checkRect.Y,
                    checkRect.Width,
                    checkRect.Height, 0, 360);
                System.Drawing.Brush brush = new System.Drawing.SolidBrush(System.Drawing.Color.White);
                // A sweep of 450 degrees from -90 covers more than a full turn, so the white disc
                // is complete.
                g.FillPie(brush, checkRect.X + 1, checkRect.Y + 1, checkRect.Width - 2, checkRect.Height - 2, -90, 450);
                if (shape.OptionsType == OptionsType.Checked)
                {
                    // The dot is 5 by 5 at offset 2.5, which centres it in the 10 by 10 box: 2.5 +
                    // 5 / 2 = 5.
                    g.FillPie(new System.Drawing.SolidBrush(System.Drawing.Color.Black), checkRect.X + 2.5f,
                        checkRect.Y + 2.5f, rw / 2,
                        rw / 2, 0, 360);
                }

                g.Restore(state);
            }

            /// <summary>
            /// Draws a list box: a white list area with a 14 pixel scroll strip on the right, items
            /// from StartShownValueIndex downward while they fit, selected items highlighted, and a
            /// thumb sized to the visible share of items.
            /// </summary>
            internal static void DrawListBox(AbstractGraphics g, ShapeShape2007 shape)
            {
                RectangleF rect = shape.OriginalRect;
                //Draw the List Part
                float rw = 14;
                // The list area is the shape rectangle less the strip width.
                System.Drawing.RectangleF listRect = new System.Drawing.RectangleF(rect.X, rect.Y, rect.Width - rw,
                    rect.Height);
                g.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.White), listRect.X, listRect.Y,
                    listRect.Width,
                    listRect.Height);
                // Only the top, left and bottom edges of the list area are outlined; the strip
                // forms the right side.
                System.Drawing.Drawing2D.GraphicsPath borderPath = new System.Drawing.Drawing2D.GraphicsPath();
                borderPath.AddLine(listRect.X, listRect.Y, listRect.Right, listRect.Y);
                borderPath.AddLine(listRect.X, listRect.Y, listRect.X, listRect.Bottom);
                borderPath.AddLine(listRect.X, listRect.Bottom, listRect.Right, listRect.Bottom);
                g.DrawPath(new GarmenixPen(Color.Black), borderPath);
                // Every item row is as tall as the height of "a" in the shape's font.
                float iheight = g.MeasureString("a", shape.Font).Height;
                float py = rect.Y + 1;
                int ci;
                // The loop ends at the end of ListValues or once the next row would start at or
                // below Bottom - 1; a row starting above that line is drawn whole, even if it
                // crosses the bottom. With ListValues null the body never runs.
                for (ci = shape.StartShownValueIndex;
                    shape.ListValues != null && ci < shape.ListValues.Count && py < rect.Bottom - 1;
                    ci++)
                {
                    String subtext = Convert.ToString(shape.ListValues[ci]);
                    System.Drawing.RectangleF ir = new System.Drawing.RectangleF(rect.X + 1, py, listRect.Width - 2,
                        iheight);
                    // A row is highlighted when any entry of SelectedListValuesIndex, converted
                    // with Convert.ToInt16, equals its index; a duplicate entry just paints the
                    // same row again in the same colour.
                    if (shape.SelectedListValuesIndex != null)
                    {
                        foreach (object o in shape.SelectedListValuesIndex)
                        {
                            if (Convert.ToInt16(o) == ci)
                            {
                                System.Drawing.Brush ib = new System.Drawing.SolidBrush(Color.FromArgb(51, 153, 255));
                                g.FillRectangle(ib, ir.X, ir.Y, ir.Width, ir.Height);
                            }
                        }
                    }

                    // Each item is converted with Convert.ToString and drawn in its row with the
                    // shape's font, colour and alignments.
                    UtilShape2007.DrawText(g, shape, ir, subtext,
                        shape.TextOrientation,
                        shape.Font,
                        shape.FontColor,
                        shape.TextHorizontalAlignment,
                        shape.TextVerticalAlignment,
                        shape.TextDirection);

                    py += iheight;
                }

                // Index of the last drawn item; when nothing was drawn it is StartShownValueIndex
                // - 1.
                int endIndex = ci - 1;
                //Draw the Slip part
                System.Drawing.RectangleF slipRect = new System.Drawing.RectangleF(listRect.Right + 1, listRect.Y, rw,
                    rect.Height);
                // The strip starts one pixel right of the list area and is filled one pixel taller
                // than the rectangle.
                g.FillRectangle(new System.Drawing.SolidBrush(Color.FromArgb(212, 208, 200)), slipRect.X, slipRect.Y,
                    slipRect.Width,
                    slipRect.Height + 1);
                // Top button: 11 pixels high, with the same bevel as DrawBarButton drawn inline,
                // and a 2 by 2 black dot at (5, 5) as its mark.
                System.Drawing.RectangleF topButtonRect = new System.Drawing.RectangleF(slipRect.X, slipRect.Y, rw, 11);
                g.FillRectangle(new System.Drawing.SolidBrush(KnownColorUtil.Control), topButtonRect.X, topButtonRect.Y,
                    topButtonRect.Width, topButtonRect.Height);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.White), topButtonRect.X + 1,
                    topButtonRect.Y + 1, topButtonRect.X + 1,
                    topButtonRect.Bottom - 1);
                g.DrawLine(new GarmenixPen(KnownColorUtil.ControlDark), topButtonRect.X + 1,
                    topButtonRect.Bottom, topButtonRect.Right - 2,
                    topButtonRect.Bottom);
                g.DrawLine(new GarmenixPen(KnownColorUtil.ControlDark), topButtonRect.Right - 1,
                    topButtonRect.Y + 1, topButtonRect.Right - 1,
                    topButtonRect.Bottom - 1);
                System.Drawing.Drawing2D.GraphicsPath shadowPath1 = new System.Drawing.Drawing2D.GraphicsPath();
                shadowPath1.AddLine(topButtonRect.Right, topButtonRect.Y, topButtonRect.Right, topButtonRect.Bottom);
                shadowPath1.AddLine(topButtonRect.Right - 1, topButtonRect.Bottom, topButtonRect.Right,
                    topButtonRect.Bottom);
                g.DrawPath(new GarmenixPen(Color.Black), shadowPath1);
                g.FillRectangle(new System.Drawing.SolidBrush(Color.Black), topButtonRect.X + 5, topButtonRect.Y + 5, 2,
                    2);

                // Bottom button: 11 pixels high at the bottom of the strip, drawn by
                // DrawBarButton, with the same 2 by 2 dot.
                System.Drawing.RectangleF bottomButtonRect = new System.Drawing.RectangleF(slipRect.X,
                    slipRect.Bottom - 11, rw,
                    11);
                DrawBarButton(g, bottomButtonRect);
                g.FillRectangle(new System.Drawing.SolidBrush(Color.Black), bottomButtonRect.X + 5,
                    bottomButtonRect.Y + 5, 2,
                    2);
                // A thumb appears only when fewer items are shown than exist (shown count is
                // endIndex - start + 1). Its height is that share of the track, the strip less
                // both buttons, and its top is (start + 1) / Count of the track below the top
                // button. Example: 10 items, start 2, last shown 5 and a 100 px track give height
                // 40 and offset 30.
                if (shape.ListValues != null && endIndex - shape.StartShownValueIndex < shape.ListValues.Count - 1)
                {
                    float ey = (float)
                        (((endIndex - shape.StartShownValueIndex + 1) / (float)(shape.ListValues.Count)) *
                         (rect.Height - topButtonRect.Height - bottomButtonRect.Height));
                    float soy = (float)
                        (((shape.StartShownValueIndex + 1) / (float)(shape.ListValues.Count)) *
                         (rect.Height - topButtonRect.Height - bottomButtonRect.Height));
                    System.Drawing.RectangleF middleButtonRect = new System.Drawing.RectangleF(slipRect.X,
                        slipRect.Y + topButtonRect.Height + soy, rw, ey);
                    DrawBarButton(g, middleButtonRect);
                }
            }

            /// <summary>
            /// Draws a combo box: white background, a square spin part on the right with a downward
            /// triangle, the selected value on the left, and a grey border drawn last over
            /// everything.
            /// </summary>
            internal static void DrawComboBox(AbstractGraphics g, ShapeShape2007 shape)
            {
                RectangleF rect = shape.OriginalRect;
                g.FillRectangle(new System.Drawing.SolidBrush(Color.White), rect.X, rect.Y, rect.Width,
                    rect.Height);
                float w = 0;
                // The spin part is a square whose side is the smaller of the box's width and
                // height.
                if (rect.Width > rect.Height)
                {
                    w = rect.Height;
                }
                else
                {
                    w = rect.Width;
                }

                RectangleF spinRect = new RectangleF(rect.Right - w,
                    rect.Y, w, rect.Height);
                DrawSpinPart(g, spinRect);
                // Triangle size: offsize is half the spin part's smaller side and ho is half of
                // that. For a 20 by 20 part, offsize is 10 and ho 5: the bottom point sits 2 px
                // below the centre, and the two top points 5 px above the bottom point and 5 px to
                // either side.
                float offsize = spinRect.Width / 2;
                if (spinRect.Height < spinRect.Width)
                {
                    offsize = spinRect.Height / 2;
                }

                float ho = offsize / 2;
                System.Drawing.PointF bp = new System.Drawing.PointF(spinRect.X + spinRect.Width / 2,
                    spinRect.Y + spinRect.Height / 2 + ho * 0.4f);
                System.Drawing.PointF lp = new System.Drawing.PointF(bp.X - offsize / 2, bp.Y - ho);
                System.Drawing.PointF rp = new System.Drawing.PointF(bp.X + offsize / 2, lp.Y);
                g.FillPolygon(new System.Drawing.SolidBrush(Color.Black), new System.Drawing.PointF[]{bp, lp, rp});
                // The value is drawn only when the box is wider than tall; it starts 5 px in, left
                // aligned and centred vertically, in a box of the full shape size, so long text
                // can overlap the spin part.
                if (rect.Width > rect.Height)
                {
                    if (!String.IsNullOrEmpty(shape.SelectedValue))
                    {
                        System.Drawing.RectangleF recf = new RectangleF(shape.X, shape.Y, shape.Width, shape.Height);
                        recf.X += 5;
                        UtilShape2007.DrawText(g, shape, recf, shape.SelectedValue,
                            shape.TextOrientation,
                            shape.Font,
                            shape.FontColor,
                            TextAlignmentType.Left,
                            TextAlignmentType.Center,
                            shape.TextDirection);
                    }
                }

                //Draw Boarder
                g.DrawRectangle(new GarmenixPen(System.Drawing.Color.FromArgb(130, 135, 144)), rect.X,
                    rect.Y, rect.Width, rect.Height);
            }

            /// <summary>
            /// Draws a cell comment. Threaded comments, when the sheet prints threaded comments,
            /// get a black corner marker and a rounded white box sized by CheckComment; all others
            /// get a rectangle with text, a drop shadow and an arrow line, laid out by where the
            /// arrow's cell lies.
            /// </summary>
            internal static void DrawComment(AbstractGraphics g, ShapeShape2007 shape)
            {
                System.Drawing.Drawing2D.GraphicsState state = g.Save();
                Aspose.Cells.Drawing.CommentShape comShape = shape.SourceShape as Aspose.Cells.Drawing.CommentShape;
                // The as-cast gives null when the source shape is not a CommentShape, which sends
                // it to the plain branch.
                if (comShape != null && comShape.Comment.IsThreadedComment &&
                    comShape.Worksheet.InnerPageSetup.PrintComments ==
                    PrintCommentsType.PrintWithThreadedComments)
                {
                    var path = new System.Drawing.Drawing2D.GraphicsPath();
                    PointF[] points = new PointF[3];
                    // Marker triangle at the left edge: its first point is 5 px above the bottom
                    // of ActualRect, or at RowsHeight when that is less than the box height; the
                    // other two points are 5 px below it and 5 px to its left.
                    points[0] = new PointF(0, shape.ActualRect.Height - 5);
                    if (shape.RowsHeight < shape.OriginalRect.Height)
                        points[0] = new PointF(0, shape.RowsHeight);
                    points[1] = new PointF(points[0].X, points[0].Y + 5);
                    points[2] = new PointF(points[0].X - 5, points[0].Y);
                    path.AddPolygon(points);
                    g.FillPath(System.Drawing.Brushes.Black, path);
                    // The detail box is 267 wide with unlimited height; the size returned by the
                    // first CheckComment call (last argument true) replaces the box size, and the
                    // second call (false) comes after the box has been painted.
                    RectangleF detailRect = new RectangleF(points[0].X, points[0].Y, 267, float.MaxValue);
                    var detailSize = Aspose.Cells.Drawing.ShapeHelper.CheckComment(g, comShape, detailRect, true);
                    detailRect.Width = detailSize.Width;
                    detailRect.Height = detailSize.Height;
                    path = new System.Drawing.Drawing2D.GraphicsPath();
                    // Rounded corners: four 90 degree arcs on 5 by 5 squares placed at the
                    // top-left, top-right, bottom-right and bottom-left of the box, closed into
                    // one figure.
                    float parc = 5;
                    SizeF parcSize = new SizeF(parc, parc);
                    var parcRect = new RectangleF(detailRect.Location, parcSize);
                    path.AddArc(parcRect, 180, 90);
                    parcRect.X = detailRect.Right - parc;
                    path.AddArc(parcRect, 270, 90);
                    parcRect.Y = detailRect.Bottom - parc;
                    path.AddArc(parcRect, 0, 90);
                    parcRect.X = detailRect.Left;
                    path.AddArc(parcRect, 90, 90);
                    path.CloseFigure();
                    g.FillPath(Brushes.White, path);
                    // Filled white first and then outlined with the shape's line pen, so the
                    // outline sits on top of the fill.
                    var pen = UtilShape2007.GetPen(shape.Line);
                    g.DrawPath(pen, path);
                    //Draw Text
                    Aspose.Cells.Drawing.ShapeHelper.CheckComment(g, comShape, detailRect, false);
                }
                else
                {
                    // The origin is moved by the cell block size, chosen by comparing
                    // CommentArrowRow with Row and CommentArrowColumn + 1 with Column: row greater
                    // and column not greater shifts by ColumnsWidth; column greater and row not
                    // greater shifts by RowsHeight; both greater keeps the origin; otherwise both
                    // shifts apply.
                    if (shape.CommentArrowRow > shape.Row && shape.CommentArrowColumn + 1 <= shape.Column)
                        g.TranslateTransform(shape.ColumnsWidth, 0);
                    else if (shape.CommentArrowColumn + 1 > shape.Column && shape.CommentArrowRow <= shape.Row)
                        g.TranslateTransform(0, shape.RowsHeight);
                    else if (shape.CommentArrowColumn + 1 > shape.Column && shape.CommentArrowRow > shape.Row)
                        g.TranslateTransform(0, 0);
                    else
                        g.TranslateTransform(shape.ColumnsWidth, shape.RowsHeight);
                    // Box and text are drawn in the moved space; the text is inset 3 px
                    // horizontally and 1 px vertically.
                    ShapeHelperShape2007.DrawRectangleBase(g, shape);
                    RectangleF textRect = shape.OriginalRect;
                    textRect.Inflate(-3, -1);
                    UtilShape2007.DrawText(g, shape, textRect, shape.Text,
                        TextOrientationType.NoRotation,
                        shape.Font,
                        shape.FontColor,
                        TextAlignmentType.Left,
                        TextAlignmentType.Top,
                        shape.TextDirection);
                    //Draw shadow
                    RectangleF rect = shape.OriginalRect;
                    // Shadow: two 3 px strokes in the line pen, one down the right side from 3 px
                    // below the top to 2 px below the bottom, and one along the bottom from 3 px
                    // in on the left to 3 px past the right edge.
                    PointF lt = new PointF(rect.X, rect.Y);
                    PointF rt = new PointF(rect.Right + 1, rect.Y + 3);
                    PointF rb = new PointF(rect.Right + 1, rect.Bottom + 2);
                    PointF lb = new PointF(rect.X + 3, rect.Bottom + 1);
                    GarmenixPen pen = UtilShape2007.GetPen(shape.Line);

                    pen.Width = 3;
                    g.DrawLine(pen, rt, rb);
                    rb = new PointF(rect.Right + 3, rect.Bottom + 1);
                    g.DrawLine(pen, lb, rb);
                    // The state is restored before the arrow, so the arrow is drawn without the
                    // translation above. The same pen is then reused at width 1 with a 3 by 3
                    // adjustable arrow cap at its start, so the arrowhead sits at lt.
                    g.Restore(state);
                    pen.Width = 1;
                    System.Drawing.Drawing2D.AdjustableArrowCap arrow =
                        new System.Drawing.Drawing2D.AdjustableArrowCap(3f, 3);
                    pen.CustomStartCap = arrow;

                    // By default the arrow starts at the box's top-left corner and ends at
                    // (ColumnsWidth, RowsHeight); the branches below swap in other points for the
                    // same three conditions used for the translation.
                    PointF end = new PointF(shape.ColumnsWidth, shape.RowsHeight);
                    if (shape.CommentArrowRow > shape.Row && shape.CommentArrowColumn + 1 <= shape.Column)
                    {
                        // Row greater, column not greater: from the left side, 5 px above the box
                        // bottom or at RowsHeight if that is shorter than the box, to
                        // (ColumnsWidth, 0).
                        lt = new PointF(0, shape.ActualRect.Height - 5);
                        end = new PointF(shape.ColumnsWidth, 0);
                        if (shape.RowsHeight < shape.OriginalRect.Height)
                            lt = new PointF(0, shape.RowsHeight);
                    }
                    else if (shape.CommentArrowColumn + 1 > shape.Column && shape.CommentArrowRow <= shape.Row)
                    {
                        // Column greater, row not greater: from the top edge, 5 px left of the
                        // right side or at ColumnsWidth when that is less than the box width, to
                        // (box width, RowsHeight).
                        lt = new PointF(shape.ActualRect.Width - 5, 0);
                        end = new PointF(shape.OriginalRect.Width, shape.RowsHeight);
                        if (shape.ColumnsWidth < shape.OriginalRect.Width)
                            lt = new PointF(shape.ColumnsWidth, 0);
                    }
                    else if (shape.CommentArrowColumn + 1 > shape.Column && shape.CommentArrowRow > shape.Row)
                    {
                        // Both greater: start and end depend on whether the row block and the
                        // column block are larger than the box; when neither is larger, no
                        // sub-case matches and the default points are kept.
                        if (shape.RowsHeight > shape.OriginalRect.Height && shape.ColumnsWidth > shape.OriginalRect.Width)
                        {
                            lt = new PointF(shape.ActualRect.Width - 5, shape.RowsHeight);
                            end = new PointF(shape.OriginalRect.Width, shape.OriginalRect.Height);
                        }
                        else if (shape.RowsHeight <= shape.OriginalRect.Height &&
                                 shape.ColumnsWidth > shape.OriginalRect.Width)
                        {
                            lt = new PointF(shape.ActualRect.Width - 5, shape.RowsHeight);
                            end = new PointF(shape.OriginalRect.Width, 0);
                        }
                        else if (shape.RowsHeight > shape.OriginalRect.Height &&
                                 shape.ColumnsWidth <= shape.OriginalRect.Width)
                        {
                            lt = new PointF(shape.ColumnsWidth, shape.ActualRect.Height - 5);
                            end = new PointF(shape.ActualRect.Width - 5, shape.OriginalRect.Height);
                        }
                    }

                    g.DrawLine(pen, lt, end);
                }
            }

            /// <summary>
            /// Draws a picture, or a 3D model's fallback picture: builds a flip-and-rotate matrix,
            /// fills, decodes the image, applies crop or colour effects, draws it, disposes it and
            /// draws the border. The matrix is multiplied into g's transform and stays applied when
            /// the method returns.
            /// </summary>
            internal static void DrawPicture(AbstractGraphics g, ShapeShape2007 shape)
            {
                System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();

                var rect = new System.Drawing.RectangleF(shape.X, shape.Y, shape.Width, shape.Height);
                var res = false;
                // Special case for a picture turned 45 to 135 degrees inside an unrotated group
                // whose child extents equal the picture's anchor with width and height swapped:
                // the picture's box becomes the group's size turned by 90 degrees, placed so it
                // shares the group box's centre.
                if (shape.IsInGroup && shape.IsRotation45_135)
                {
                    Aspose.Cells.Drawing.GroupShape gs = (Aspose.Cells.Drawing.GroupShape)shape.SourceShape.ShapeParent;
                    if (gs.RotationAngle == 0)
                    {
                        var w = gs.Spgr.Width;
                        var h = gs.Spgr.Height;
                        var ow = shape.SourceShape.SpContainer.ClientAnchor.Right;
                        var oh = shape.SourceShape.SpContainer.ClientAnchor.Bottom;
                        if (w == oh && h == ow)
                        {
                            // Example: a group 100 wide and 60 high gives wh = 20; since it is
                            // wider than tall, x = 20 and y = -20, and the box (20, -20, 60, 100)
                            // has centre (50, 30), the centre of a 100 by 60 box at the origin.
                            float wh = Math.Abs(gs.Width - gs.Height) / 2;
                            var x =-wh;
                            var y = wh;
                            if (gs.Width > gs.Height)
                            {
                                x = wh;
                                y = -wh;
                            }

                            // Walks up the group chain adding each level's relative position
                            // scaled by its parent's size; a parent turned 45 to 135 degrees
                            // contributes with width and height swapped. The walk ends at the
                            // first shape that is not in a group.
                            var st = (Aspose.Cells.Drawing.Shape)shape.SourceShape.ShapeParent;
                            while (st.IsInGroup)
                            {
                                var sh = (Aspose.Cells.Drawing.Shape)st.ShapeParent;
                                if (sh.IsRotation45_135)
                                {
                                    x += (float)st.GetRelavtiveXYScale(true) * sh.Height;
                                    y += (float)st.GetRelavtiveXYScale(false) * sh.Width;
                                }
                                else
                                {
                                    x += (float)st.GetRelavtiveXYScale(true) * sh.Width;
                                    y += (float)st.GetRelavtiveXYScale(false) * sh.Height;
                                }
                                st = sh;
                            }

                            rect = new RectangleF(x, y, gs.Height, gs.Width);
                            res = true;
                        }
                    }
                }

                // The flip matrix sends x to 2 * cx - x and y to 2 * cy - y about the box centre;
                // the rotation is negated when exactly one flip is set, because a single mirror
                // reverses the turning direction.
                if (res)
                {
                    float pcx = rect.X + rect.Width / 2;
                    float pcy = rect.Y + rect.Height / 2;

                    m = new System.Drawing.Drawing2D.Matrix(shape.IsHorizonalFlipped ? -1 : 1, 0,
                        0, shape.IsVerticalFlipped ? -1 : 1,
                        shape.IsHorizonalFlipped ? pcx.ToPointNetNoChange() * 2 : 0,
                        shape.IsVerticalFlipped ? pcy.ToPointNetNoChange() * 2 : 0);
                    m.RotateAt(
                        (float)(shape.IsHorizonalFlipped ^ shape.IsVerticalFlipped
                            ? -shape.Rotation
                            : shape.Rotation),
                        new PointF(pcx.ToPointNetNoChange(),
                            pcy.ToPointNetNoChange()));
                }
                else
                    m = CalcTransform(shape, false);

                // Fill, image and border below are all drawn in this transformed space.
                g.MultiplyTransform(m);

                if (!shape.Fill.IsNoFill)
                {
                    System.Drawing.Brush brush = UtilShape2007.GetFillBrush(shape.Fill, rect);
                    g.FillRectangle(brush, rect);
                }

                // Model3D sources use their fallback picture; any other source shape is cast
                // directly to Picture.
                Aspose.Cells.Drawing.Picture pic = shape.SourceShape is
                    Aspose.Cells.Drawing.Model3D ? ((Aspose.Cells.Drawing.Model3D)shape.SourceShape).FallBackPic : 
                    (Aspose.Cells.Drawing.Picture)shape.SourceShape;
                System.Drawing.Image image = null;
                Aspose.Cells.Drawing.ImageType type = Aspose.Cells.Drawing.ImageType.Png;
                System.IO.Stream stream = UtilDrawing.GetStreamFromPicture(pic);
                // An absent or empty stream ends the method after the fill, so neither the image
                // nor the border is drawn.
                if (stream == null || stream.Length == 0)
                {
                    return;
                }

                // Signature lines are drawn by UtilDrawing into a fresh memory stream and loaded
                // from there, so the type detection and transparency step below are skipped.
                if (pic.SignatureLine != null)
                {
                    System.IO.MemoryStream ms = new System.IO.MemoryStream();
                    UtilDrawing.AppendDigitalSignatureToImage(pic, ms, true);
                    image = System.Drawing.Image.FromStream(ms);
                }
                else
                {
                    // The image type is detected from the stream; transparent pictures are redrawn
                    // into a new stream, which is rewound to position 0 before decoding.
                    type = Aspose.Cells.Drawing.ImageHelper.GetImageType(stream);
                    if (GarmenixExcelPage.IsPicTransparent(pic, type))
                    {
                        stream = GarmenixExcelPage.ReDrawBmpImage(pic, stream);
                        stream.Position = 0;
                    }

                    // GIFs go through the library's GifDecoder and everything else through
                    // Image.FromStream. Any decoding exception is swallowed and leaves image null,
                    // so only the border is drawn.
                    try
                    {
                        if (type == Aspose.Cells.Drawing.ImageType.Gif)
                        {
                            Aspose.Cells.Drawing.GifDecoder gifDecoder = new Aspose.Cells.Drawing.GifDecoder();
                            image = gifDecoder.ReadImage(stream);
                        }
                        else
                        {
                            image = System.Drawing.Image.FromStream(stream);
                        }
                    }
                    catch
                    {
                    }
                }
                // A null image or a target box with zero width or height skips all image drawing
                // but not the border.
                if (image != null && rect.Width != 0 &&
                    rect.Height != 0)
                {
                    Aspose.Cells.Drawing.MsoFormatPicture fp = shape.SourceShape.FormatPicture;
                    double leftCrop = fp.LeftCrop;
                    double rightCrop = fp.RightCrop;
                    double topCrop = fp.TopCrop;
                    double bottomCrop = fp.BottomCrop;
                    // Crop fractions are taken of the decoded image size. Example: 200 px wide
                    // with left 0.1 and right 0.2 gives left 20 and width 140, then widened by 0.5
                    // px on each side to 19.5 and 141. When cropping applies, none of the colour
                    // effects below are run.
                    if (leftCrop + rightCrop + topCrop + bottomCrop != 0)
                    {
                        float left = (float)(image.Size.Width * leftCrop);
                        float top = (float)(image.Size.Height * topCrop);
                        float width = (float)(image.Size.Width * (1 - leftCrop - rightCrop));
                        float height = (float)(image.Size.Height * (1 - topCrop - bottomCrop));
                        float off = 0.5f;
                        System.Drawing.RectangleF cropf = new System.Drawing.RectangleF(left - off, top - off,
                            width + 2 * off,
                            height + 2 * off);
                        // Metafile sources are shifted by the left and top of the bounds stored in
                        // the raw picture data, as given by ImageHelper.GetImageSize.
                        if (type == Aspose.Cells.Drawing.ImageType.Emf || type == Aspose.Cells.Drawing.ImageType.Wmf)
                        {
                            Aspose.Cells.Internal.Rendering.ImageSizeCore imageSize =
                                Aspose.Cells.Drawing.ImageHelper.GetImageSize(pic.InternalData);
                            cropf = new System.Drawing.RectangleF(cropf.X + imageSize.Left, cropf.Y + imageSize.Top,
                                cropf.Width, cropf.Height);
                        }
                        g.DrawImage(image, rect, cropf, System.Drawing.GraphicsUnit.Pixel);
                    }
                    else
                    {
                        // Effects run in a fixed order, each replacing image: bi-level threshold,
                        // grey, brightness and contrast, saturation and temperature, duotone. The
                        // threshold is a fraction of 100000 scaled to 0..255, so 50000 gives 127.
                        if (fp.IsGray && fp.IsBiLevel) // CropBitLevel
                        {
                            int color = (int)(fp.Threshold / 100000f * 255);
                            image = UtilDrawing.GetImageColorPixelGray(image, (int)shape.Width, (int)shape.Height, true,
                                color);
                        }

                        // Whenever IsGray is set, with or without IsBiLevel, this call runs with
                        // level 127 on the current image.
                        if (fp.IsGray)
                        {
                            image = UtilDrawing.GetImageColorPixelGray(image, (int)shape.Width, (int)shape.Height, false,
                                127);
                        }

                        if (fp.InnertBrightness != 0 || fp.Contrast != 0)
                        {
                            image = UtilDrawing.AdjustBrightnessContrast(image, (int)shape.Width, (int)shape.Height,
                                fp.InnertBrightness,
                                fp.Contrast);
                        }

                        // Saturation 100000 and colour temperature 6500 together skip this step;
                        // this step passes the image's own size, while the earlier ones pass the
                        // shape's size.
                        if (fp.Saturation != 100000 || fp.ColorTemperature != 6500)
                        {
                            image = UtilDrawing.GetImageByColorSaturationAndTemperature(image, image.Width,
                                image.Height,
                                fp.Saturation,
                                fp.ColorTemperature);
                        }

                        // Duotone uses its first two entries as shadow and highlight colours
                        // resolved against the workbook, and is skipped if either resolves to an
                        // empty colour.
                        if (fp.Duotone != null)
                        {
                            Color shadowColor = fp.Duotone[0].GetDisplayColor(shape.Worksheet.Workbook);
                            Color highlightColor = fp.Duotone[1].GetDisplayColor(shape.Worksheet.Workbook);
                            if (!shadowColor.IsEmpty && !highlightColor.IsEmpty)
                            {
                                image = UtilDrawing.GetImageByDuotone(image, shadowColor, highlightColor);
                            }
                        }
                        // An image whose width or height ended up zero is not drawn.
                        if (image.Size.Width != 0 && image.Size.Height != 0)
                        {
                            /** 逆向工程中得到经验公式，凡是修改过camera属性的picture
                                 *  需要将图片大2个像素，向外移动一个像素
                                 */
                            if (pic.IsCameraUpdated)
                            {
                                // For camera-updated pictures the source rectangle is widened by 1
                                // px on every side: a 100 by 50 image is read as (-1, -1, 102, 52)
                                // and drawn into rect.
                                float i = 1f;
                                var cropf = new RectangleF(-i, -i, image.Size.Width  + 2 * i,
                                    image.Size.Height + 2 * i);
                                g.DrawImage(image, rect,
                                    cropf,
                                    System.Drawing.GraphicsUnit.Pixel);
                            }
                            else
                            {
                                // Otherwise the image fills the shape's X, Y, Width and Height
                                // rather than rect; the two differ only in the rotated-group case
                                // above.
                                g.DrawImage(image, shape.X, shape.Y, shape.Width, shape.Height);
                            }
                                
                        }
                    }
                }

                // Disposes whichever image the steps above left in the variable, including one
                // produced by an effect.
                if (image != null)
                {
                    image.Dispose();
                }

                // Border: arrowheads cleared so the pen has no caps, box grown by half the weight
                // so the stroke lies outside the picture, then the head styles restored.
                if (!shape.Line.IsNoLine)
                {
                    ArrowheadStyleType begin = shape.Line.BeginheadStyle;
                    ArrowheadStyleType end = shape.Line.EndheadStyle;
                    shape.Line.BeginheadStyle = ArrowheadStyleType.None;
                    shape.Line.EndheadStyle = ArrowheadStyleType.None;
                    GarmenixPen pen = UtilShape2007.GetPen(shape.Line);
                    rect.Inflate(shape.Line.Weight / 2, shape.Line.Weight / 2);
                    g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                    shape.Line.BeginheadStyle = begin;
                    shape.Line.EndheadStyle = end;
                }
            }

            internal static void DrawScrollBar(AbstractGraphics g, ShapeShape2007 shape)
            {
                // Draws a vertical scroll bar form control from fixed grey palettes: background,
                // shaded edges, two arrow tables drawn pixel by pixel, and a thumb whose position
                // follows CurrentValue within Min..Max.
                RectangleF rect = shape.OriginalRect;
                g.FillRectangle(new System.Drawing.SolidBrush(Color.FromArgb(240, 240, 240)), rect.X, rect.Y,
                    rect.Width,
                    rect.Height);
                //Draw Top-Bottom Line
                float l = rect.Bottom - 1;
                // Six horizontal lines going up from Bottom - 1, one pixel apart, each in its own
                // grey.
                g.DrawLine(new GarmenixPen(Color.FromArgb(234, 234, 234)), rect.Left, l,
                    rect.Right, l);
                l--;
                g.DrawLine(new GarmenixPen(Color.FromArgb(244, 244, 244)), rect.Left, l,
                    rect.Right, l);
                l--;
                g.DrawLine(new GarmenixPen(Color.FromArgb(244, 244, 244)), rect.Left, l,
                    rect.Right, l);
                l--;
                g.DrawLine(new GarmenixPen(Color.FromArgb(243, 243, 243)), rect.Left, l,
                    rect.Right, l);
                l--;
                g.DrawLine(new GarmenixPen(Color.FromArgb(242, 242, 242)), rect.Left, l,
                    rect.Right, l);
                l--;
                g.DrawLine(new GarmenixPen(Color.FromArgb(241, 241, 241)), rect.Left, l,
                    rect.Right, l);
                //Draw left-right Line
                float pos = rect.Left;
                // Six vertical lines from the left edge going right, then three from Right - 1
                // going left.
                g.DrawLine(new GarmenixPen(Color.FromArgb(248, 248, 248)), pos, rect.Top, pos,
                    rect.Bottom);
                pos++;
                g.DrawLine(new GarmenixPen(Color.FromArgb(227, 227, 227)), pos, rect.Top, pos,
                    rect.Bottom);
                pos++;
                g.DrawLine(new GarmenixPen(Color.FromArgb(227, 227, 227)), pos, rect.Top, pos,
                    rect.Bottom);
                pos++;
                g.DrawLine(new GarmenixPen(Color.FromArgb(231, 231, 231)), pos, rect.Top, pos,
                    rect.Bottom);
                pos++;
                g.DrawLine(new GarmenixPen(Color.FromArgb(237, 237, 237)), pos, rect.Top, pos,
                    rect.Bottom);
                pos++;
                g.DrawLine(new GarmenixPen(Color.FromArgb(239, 239, 239)), pos, rect.Top, pos,
                    rect.Bottom);
                pos = rect.Right - 1;
                g.DrawLine(new GarmenixPen(Color.FromArgb(234, 234, 234)), pos, rect.Top, pos,
                    rect.Bottom);
                pos--;
                g.DrawLine(new GarmenixPen(Color.FromArgb(242, 242, 242)), pos, rect.Top, pos,
                    rect.Bottom);
                pos--;
                g.DrawLine(new GarmenixPen(Color.FromArgb(241, 241, 241)), pos, rect.Top, pos,
                    rect.Bottom);
                //The Top Arrow
                int[,] topArrow = new Int32[,]
                {
                    {245, 246, 243, 241, 236, 246, 238, 249, 243, 242, 241, 240, 240, 240, 240},
                    {237, 235, 232, 237, 242, 245, 247, 244, 244, 244, 242, 242, 241, 240, 240},
                    {240, 245, 242, 239, 250, 243, 243, 034, 246, 244, 243, 241, 240, 240, 240},
                    {244, 231, 242, 247, 245, 249, 032, 036, 066, 249, 242, 242, 242, 241, 240},
                    {239, 247, 245, 248, 236, 033, 042, 089, 088, 078, 254, 243, 248, 240, 234},
                    {241, 247, 243, 246, 031, 055, 086, 117, 116, 093, 078, 240, 244, 246, 244},
                    {238, 243, 247, 045, 078, 125, 153, 154, 155, 148, 126, 113, 252, 237, 247},
                    {243, 247, 104, 138, 176, 191, 186, 191, 191, 196, 195, 193, 167, 246, 246},
                    {241, 249, 242, 249, 241, 251, 247, 244, 239, 246, 247, 239, 239, 243, 247},
                    {242, 245, 249, 243, 243, 241, 244, 247, 247, 250, 248, 240, 250, 249, 234}
                };
                // Each table entry is a grey level used for R, G and B of one pixel; rows go down
                // and columns go right. tr and tc are the row and column counts.
                int tr = PalArrayUtil.GetLength(topArrow, 0);
                int tc = PalArrayUtil.GetLength(topArrow, 1);
                // Centres the table across the bar (tc / 2 is integer division, so 15 columns give
                // 7) and within a square of side Width at the top of the bar.
                float ax = rect.X + rect.Width / 2 - tc / 2;
                float ay = rect.Y + rect.Width / 2 - tr / 2;
                float vy = ay;
                for (int r = 0; r < tr; r++)
                {
                    float vx = ax;
                    for (int c = 0; c < tc; c++)
                    {
                        int color = topArrow[r, c];
                        // Each entry becomes a one-pixel horizontal line from vx to vx + 1, with a
                        // new pen per pixel.
                        g.DrawLine(new GarmenixPen(Color.FromArgb(color, color, color)),
                            vx, vy, vx + 1, vy);
                        vx++;
                    }

                    vy++;
                }

                //The Bottom Arrow
                int[,] bottomArrow = new Int32[,]
                {
                    {242, 248, 241, 245, 249, 242, 243, 246, 245, 241, 251, 238, 244, 245},
                    {244, 245, 243, 240, 245, 244, 249, 247, 241, 248, 243, 247, 249, 245},
                    {246, 055, 045, 031, 029, 035, 028, 026, 037, 041, 084, 122, 244, 233},
                    {244, 247, 100, 104, 088, 084, 091, 085, 108, 156, 180, 238, 245, 251},
                    {244, 245, 249, 124, 130, 132, 121, 155, 183, 204, 246, 247, 245, 239},
                    {241, 241, 246, 243, 133, 139, 154, 178, 198, 241, 245, 245, 241, 243},
                    {240, 241, 246, 242, 247, 132, 185, 205, 254, 244, 253, 238, 237, 239},
                    {240, 239, 245, 244, 242, 251, 189, 244, 241, 246, 236, 238, 247, 241},
                    {240, 239, 240, 241, 244, 245, 246, 245, 244, 240, 240, 240, 240, 240}
                };
                // Same pixel drawing for the bottom table, centred within a square of side Width
                // at the bottom of the bar.
                tr = PalArrayUtil.GetLength(bottomArrow, 0);
                tc = PalArrayUtil.GetLength(bottomArrow, 1);
                ax = rect.X + rect.Width / 2 - tc / 2;
                ay = rect.Bottom - rect.Width / 2 - tr / 2;
                vy = ay;
                for (int r = 0; r < tr; r++)
                {
                    float vx = ax;
                    for (int c = 0; c < tc; c++)
                    {
                        int color = bottomArrow[r, c];
                        g.DrawLine(new GarmenixPen(Color.FromArgb(color, color, color)),
                            vx, vy, vx + 1, vy);
                        vx++;
                    }

                    vy++;
                }

                //Draw buttom retangle border
                int[] fore = {154, 227, 221, 215, 211, 221, 150};
                // fore holds the thumb's horizontal lines: fore[0] is the top line, fore[6] the
                // bottom line and fore[1] to fore[5] the rows between; fore1, fore2 and fore3 are
                // the greys of the right and left sides.
                int fore1 = 150;
                int fore2 = 207;
                int fore3 = 151;
                //Draw four corner edge color
                int[] cton = {203, 206, 199, 187};
                // rectColor is a 5 by 6 table drawn at the thumb's left end, and the four cton
                // values colour its corner pixels.
                int[,] rectColor = new Int32[,]
                {
                    {246, 246, 246, 242, 241, 239},
                    {245, 245, 243, 240, 238, 236},
                    {245, 243, 240, 236, 234, 232},
                    {244, 241, 236, 233, 231, 230},
                    {228, 241, 239, 236, 235, 234}
                };
                // Thumb centre: the track is the height between the two Width-sized arrow squares.
                // Example: Y 0, Width 17, Height 117, Min 0, Max 100 and CurrentValue 50 give 17 +
                // 83 * 0.5 = 58.5. The thumb spans from vvp - 3 to vvp + 3.
                float vvp = rect.Y + rect.Width + (rect.Height - 2 * rect.Width) *
                    (shape.CurrentValue - shape.Min) / (shape.Max - shape.Min);
                tr = PalArrayUtil.GetLength(rectColor, 0);
                tc = PalArrayUtil.GetLength(rectColor, 1);
                float scx = rect.X + 2;
                float scy = vvp - 2;
                vy = scy;
                for (int r = 0; r < tr; r++)
                {
                    float vx = scx;
                    for (int c = 0; c < tc; c++)
                    {
                        int color = rectColor[r, c];
                        g.DrawLine(new GarmenixPen(Color.FromArgb(color, color, color)),
                            vx, vy, vx + 1, vy);
                        vx++;
                    }

                    vy++;
                }

                // Corner pixels one row above and below the thumb body, at its left and right
                // ends.
                g.DrawLine(new GarmenixPen(Color.FromArgb(cton[0], cton[0], cton[0])),
                    rect.X + 1, vvp - 3, rect.X + 2, vvp - 3);
                g.DrawLine(new GarmenixPen(Color.FromArgb(cton[1], cton[1], cton[1])),
                    rect.Right - 3, vvp - 3, rect.Right - 2, vvp - 3);
                g.DrawLine(new GarmenixPen(Color.FromArgb(cton[2], cton[2], cton[2])),
                    rect.X + 1, vvp + 3, rect.X + 2, vvp + 3);
                g.DrawLine(new GarmenixPen(Color.FromArgb(cton[3], cton[3], cton[3])),
                    rect.Right - 3, vvp + 3, rect.Right - 2, vvp + 3);
                //Draw four corner square
                float hx = rect.X + 2 + PalArrayUtil.GetLength(rectColor, 1);
                float hy = vvp - 2;
                // Middle rows start right of the six-column table and run to Right - 3; the loop
                // bound fore.Length - 1 gives five rows, from vvp - 2 to vvp + 2.
                for (int i = 1; i < fore.Length - 1; i++)
                {
                    g.DrawLine(new GarmenixPen(Color.FromArgb(fore[i], fore[i], fore[i])),
                        hx, hy, rect.Right - 3, hy);
                    hy++;
                }

                //Draw top line
                hx = rect.X + 2;
                hy = vvp - 3;
                // Top and bottom lines at vvp - 3 and vvp + 3 close the thumb, using the first and
                // last fore entries.
                g.DrawLine(new GarmenixPen(Color.FromArgb(fore[0], fore[0], fore[0])),
                    hx, hy, rect.Right - 3, hy);
                //Draw bottom line
                hx = rect.X + 2;
                hy = vvp + 3;
                g.DrawLine(new GarmenixPen(Color.FromArgb(fore[6], fore[6], fore[6])),
                    hx, hy, rect.Right - 3, hy);
                //Draw left side
                g.DrawLine(new GarmenixPen(Color.FromArgb(fore3, fore3, fore3)),
                    rect.X + 1, vvp - 2, rect.X + 1, vvp + 2);
                //Draw right side
                g.DrawLine(new GarmenixPen(Color.FromArgb(fore1, fore1, fore1)),
                    rect.Right - 2, vvp - 2, rect.Right - 2, vvp + 2);
                // Two side columns on the right, at Right - 2 and Right - 3, span the five middle
                // rows.
                g.DrawLine(new GarmenixPen(Color.FromArgb(fore2, fore2, fore2)),
                    rect.Right - 3, vvp - 2, rect.Right - 3, vvp + 2);
            }

            /// <summary>
            /// Draws a spinner: white background, the box split into two equal halves each painted
            /// by DrawSpinPart, an upward triangle in the top half and a downward one in the bottom
            /// half.
            /// </summary>
            internal static void DrawSpinner(AbstractGraphics g, ShapeShape2007 shape)
            {
                RectangleF rect = shape.OriginalRect;
                g.FillRectangle(new System.Drawing.SolidBrush(Color.White), rect.X, rect.Y, rect.Width,
                    rect.Height);
                //Draw top Part
                RectangleF topRect = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height / 2);
                ShapeHelperShape2007.DrawSpinPart(g, topRect);
                // offsize is half the top half's smaller side; both halves have the same size, so
                // offsize and ho are reused for the bottom triangle. Example: a 20 by 40 control
                // gives 20 by 20 halves, offsize 10 and ho 5; the top apex is 2 px above the
                // half's centre and the base 5 px below the apex.
                float offsize = topRect.Width / 2;
                if (topRect.Height < topRect.Width)
                {
                    offsize = topRect.Height / 2;
                }

                float ho = offsize / 2;
                PointF bp = new PointF(topRect.X + topRect.Width / 2,
                    topRect.Y + topRect.Height / 2 - ho * 0.4f);
                PointF lp = new PointF(bp.X - offsize / 2, bp.Y + ho);
                PointF rp = new PointF(bp.X + offsize / 2, lp.Y);
                g.FillPolygon(new System.Drawing.SolidBrush(Color.Black), new PointF[]{bp, lp, rp});
                //Draw bottom Part
                RectangleF boRect = new RectangleF(rect.X, rect.Y + rect.Height / 2, rect.Width,
                    rect.Height / 2);
                ShapeHelperShape2007.DrawSpinPart(g, boRect);
                // Bottom triangle mirrors the top one: the point is 2 px below the half's centre
                // and the base ho above it.
                bp = new PointF(boRect.X + boRect.Width / 2, boRect.Y + boRect.Height / 2 + ho * 0.4f);
                lp = new PointF(bp.X - offsize / 2, bp.Y - ho);
                rp = new PointF(bp.X + offsize / 2, lp.Y);
                g.FillPolygon(new System.Drawing.SolidBrush(Color.Black), new PointF[]{bp, lp, rp});
            }

            /// <summary>
            /// Paints one bevelled button cell: a grey gradient in two bands, single pixels
            /// rounding the four corners, then edge and highlight lines. The first entry of cs and
            /// the last entry of bcs also colour the inner top and bottom lines.
            /// </summary>
            private static void DrawSpinPart(AbstractGraphics g, RectangleF rect)
            {
                //Draw Top part mask
                int[] cs =
                    {
                        242, 241, 240, 239, 237, 236, 235
                    }
                    ;
                int[] bcs =
                    {
                        221, 219, 218, 216, 214, 212, 210, 209, 207
                    }
                    ;
                // The upper band starts at Y + 3; each colour in cs covers il rows, where il is
                // (Height - 4) / 2 divided by the number of colours and passed through
                // UtilShape2007.ToCeilingInt. The upper band has no stop test; the lower band is
                // drawn afterwards from the middle and covers any rows that reach it.
                int il = UtilShape2007.ToCeilingInt((rect.Height - 4) / 2 / cs.Length);
                float ty = rect.Y + 3;
                for (int i = 0; i < cs.Length; i++)
                {
                    for (int j = 0; j < il; j++)
                    {
                        // A pen is created and disposed per row through using.
                        using (GarmenixPen pen = new GarmenixPen(Color.FromArgb(cs[i], cs[i], cs[i])))
                        {
                            g.DrawLine(pen,
                                rect.X + 2, ty, rect.Right - 3, ty);
                            ty++;
                        }
                    }
                }

                // The lower band starts at the vertical middle and uses bcs; it stops once ty
                // reaches Bottom - 3, tested inside the row loop and again after each colour so
                // both loops end.
                ty = rect.Y + rect.Height / 2;
                il = UtilShape2007.ToCeilingInt((rect.Height - 4) / 2 / bcs.Length);
                for (int i = 0; i < bcs.Length; i++)
                {
                    for (int j = 0; j < il; j++)
                    {
                        using (GarmenixPen pen = new GarmenixPen(Color.FromArgb(bcs[i], bcs[i], bcs[i])))
                        {
                            g.DrawLine(pen,
                                rect.X + 2, ty, rect.Right - 3, ty);
                            ty++;
                            if (ty >= rect.Bottom - 3)
                            {
                                break;
                            }
                        }
                    }

                    if (ty >= rect.Bottom - 3)
                    {
                        break;
                    }
                }

                //draw boarder line

                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(138, 138, 138)),
                    rect.X, rect.Y + 1, rect.X + 1, rect.Y + 1);
                // Short segments at each corner in greys from dark to light round the corners off,
                // leaving the straight edges to the lines drawn afterwards.
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(147, 147, 147)),
                    rect.X + 1, rect.Y, rect.X + 1, rect.Y + 1);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(143, 143, 143)),
                    rect.X + 1,
                    rect.Y + 1, rect.X + 2, rect.Y + 1);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(226, 226, 226)),
                    rect.X + 1,
                    rect.Y + 2, rect.X + 2, rect.Y + 2);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(228, 228, 228)),
                    rect.X + 2, rect.Y + 1, rect.X + 3, rect.Y + 1);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(250, 250, 250)),
                    rect.X + 2, rect.Y + 2, rect.X + 3, rect.Y + 2);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(226, 226, 226)),
                    rect.X + 1,
                    rect.Bottom - 3, rect.X + 2, rect.Bottom - 3);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(250, 250, 250)),
                    rect.X + 2,
                    rect.Bottom - 3, rect.X + 3, rect.Bottom - 3);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(138, 138, 138)),
                    rect.X,
                    rect.Bottom - 2, rect.X + 1, rect.Bottom - 2);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(143, 143, 143)),
                    rect.X + 1,
                    rect.Bottom - 2, rect.X + 2, rect.Bottom - 2);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(228, 228, 228)),
                    rect.X + 2,
                    rect.Bottom - 2, rect.X + 3, rect.Bottom - 2);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(147, 147, 147)),
                    rect.X + 1,
                    rect.Bottom - 1, rect.X + 2, rect.Bottom - 1);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(147, 147, 147)),
                    rect.Right - 3, rect.Y, rect.Right - 2, rect.Y);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(226, 226, 226)),
                    rect.Right - 3,
                    rect.Y + 1, rect.Right - 2, rect.Y + 1);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(143, 143, 143)),
                    rect.Right - 2,
                    rect.Y + 1, rect.Right - 1, rect.Y + 1);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(138, 138, 138)),
                    rect.Right - 1,
                    rect.Y + 1, rect.Right - 1, rect.Y + 2);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(250, 250, 250)),
                    rect.Right - 3,
                    rect.Y + 2, rect.Right - 2, rect.Y + 2);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(228, 228, 228)),
                    rect.Right - 2,
                    rect.Y + 2, rect.Right - 1, rect.Y + 2);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(250, 250, 250)),
                    rect.Right - 3,
                    rect.Bottom - 3, rect.Right - 2, rect.Bottom - 3);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(226, 226, 226)),
                    rect.Right - 2,
                    rect.Bottom - 3, rect.Right - 1, rect.Bottom - 3);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(228, 228, 228)),
                    rect.Right - 3,
                    rect.Bottom - 2, rect.Right - 2, rect.Bottom - 2);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(147, 147, 147)),
                    rect.Right - 2,
                    rect.Bottom - 2, rect.Right - 2, rect.Bottom - 1);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(143, 143, 143)),
                    rect.Right - 2,
                    rect.Bottom - 2, rect.Right - 1, rect.Bottom - 2);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(138, 138, 138)),
                    rect.Right - 1,
                    rect.Bottom - 3, rect.Right - 1, rect.Bottom - 2);
                //draw side boarder line
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(112, 112, 112)),
                    rect.X + 2,
                    rect.Y, rect.Right - 3, rect.Y);
                // Grey 112 outlines the four sides, stopping short of the corners; lighter lines
                // one pixel inside give the highlight, and the side highlights change grey at the
                // middle so each half matches its band.
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(252, 252, 252)),
                    rect.X + 3,
                    rect.Y + 1, rect.Right - 4, rect.Y + 1);
                // The line at Y + 2 uses cs[0], and the line at Bottom - 3 uses the last bcs
                // entry, so the rows next to the edges match the gradient beside them.
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(cs[0], cs[0], cs[0])),
                    rect.X + 3,
                    rect.Y + 2, rect.Right - 4, rect.Y + 2);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(112, 112, 112)),
                    rect.Right - 1,
                    rect.Y + 2, rect.Right - 1, rect.Bottom - 3);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(250, 250, 250)),
                    rect.Right - 2,
                    rect.Y + 3, rect.Right - 2, rect.Bottom - 4 - (rect.Height - 4) / 2);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(245, 245, 245)),
                    rect.Right - 2,
                    rect.Y + 3 + (rect.Height - 4) / 2, rect.Right - 2, rect.Bottom - 4);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(112, 112, 112)),
                    rect.X,
                    rect.Y + 2, rect.X, rect.Bottom - 3);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(250, 250, 250)),
                    rect.X + 1,
                    rect.Y + 3, rect.X + 1, rect.Bottom - 4 - (rect.Height - 4) / 2);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(246, 246, 246)),
                    rect.X + 1,
                    rect.Y + 3 + (rect.Height - 4) / 2, rect.X + 1, rect.Bottom - 4);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(112, 112, 112)),
                    rect.X + 2,
                    rect.Bottom - 1, rect.Right - 3, rect.Bottom - 1);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.FromArgb(243, 243, 243)),
                    rect.X + 3,
                    rect.Bottom - 2, rect.Right - 4, rect.Bottom - 2);
                g.DrawLine(
                    new GarmenixPen(System.Drawing.Color.FromArgb(bcs[bcs.Length - 1],
                        bcs[bcs.Length - 1],
                        bcs[bcs.Length - 1])), rect.X + 3,
                    rect.Bottom - 3, rect.Right - 4, rect.Bottom - 3);
            }

            /// <summary>
            /// Builds the flip-and-rotate matrix for a rendered shape about its box centre. For
            /// shapes turned 45 to 135 degrees and exported by the renderer inside a GroupShape
            /// parent, the centre is taken with width and height swapped when isGroup is set; such
            /// shapes outside charts and groups also get a final shift.
            /// </summary>
            internal static System.Drawing.Drawing2D.Matrix CalcTransform(ShapeShape2007 frame, bool isGroup)
            {
                RectangleF t90 = new RectangleF(frame.X, frame.Y, frame.Width, frame.Height);
                float cy, cx;
                // Every path except the grouped one takes the plain centre of the box at (X, Y)
                // sized Width by Height.
                if (frame.IsRotation45_135)
                {
                    if (frame.IsExportShapeByRender)
                    {
                        cx = t90.X + t90.Width / 2;
                        cy = t90.Y + t90.Height / 2;
                        if (isGroup && frame.SourceShape.ShapeParent is Aspose.Cells.Drawing.GroupShape)
                        {
                            cx = t90.X + t90.Height / 2;
                            cy = t90.Y + t90.Width / 2;
                        }
                    }
                    else
                    {
                        cx = t90.X + t90.Width / 2;
                        cy = t90.Y + t90.Height / 2;
                    }
                }
                else
                {
                    cx = t90.X + t90.Width / 2;
                    cy = t90.Y + t90.Height / 2;
                }

                // Flips are a -1 scale with a translation of twice the centre, so x becomes 2 * cx
                // - x; the rotation angle is negated when exactly one flip is set.
                System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix(
                    frame.IsHorizonalFlipped ? -1 : 1, 0,
                    0, frame.IsVerticalFlipped ? -1 : 1,
                    frame.IsHorizonalFlipped ? cx.ToPointNetNoChange() * 2 : 0,
                    frame.IsVerticalFlipped ? cy.ToPointNetNoChange() * 2 : 0);
                m.RotateAt(
                    (float)(frame.IsHorizonalFlipped ^ frame.IsVerticalFlipped
                        ? -frame.Rotation
                        : frame.Rotation),
                    new PointF(cx.ToPointNetNoChange(),
                        cy.ToPointNetNoChange()));

                if (frame.IsRotation45_135)
                {
                    // Appended after the rotation, this shift moves the turned box by half the
                    // difference of its sides. Example: Width 100 and Height 40 shift by (-30,
                    // +30).
                    if (!frame.IsInChart && !frame.IsInGroup && frame.IsExportShapeByRender)
                    {
                        m.Translate((t90.Height / 2 - t90.Width / 2).ToPointNetNoChange(),
                            (t90.Width / 2 - t90.Height / 2).ToPointNetNoChange(),
                            System.Drawing.Drawing2D.MatrixOrder.Append);
                    }
                }

                return m;
            }

            /// <summary>
            /// Draws an OLE object's stored preview image: fill, then the image (SVM previews
            /// skipped, some types converted to PNG first), colour effects followed by optional
            /// crop, and finally a border outside the box.
            /// </summary>
            internal static void DrawOleObject(AbstractGraphics g, ShapeShape2007 shape)
            {
                System.Drawing.RectangleF rect = new System.Drawing.RectangleF(shape.X, shape.Y, shape.Width,
                    shape.Height);
                // Fill rect 
                if (!shape.Fill.IsNoFill)
                {
                    System.Drawing.Brush brush = UtilShape2007.GetFillBrush(shape.Fill, rect);
                    g.FillRectangle(brush, rect);
                }

                Aspose.Cells.Drawing.OleObject obj = (Aspose.Cells.Drawing.OleObject)shape.SourceShape;
                var b = obj.ImageData;
                // Null image data or an SVM type skips the image; fill and border are still drawn.
                if (b != null && obj.ImageType != Aspose.Cells.Drawing.ImageType.Svm)
                {
                    // ImageHelper decides from the image type whether conversion is needed; the
                    // PNG bytes then replace b.
                    if (Aspose.Cells.Drawing.ImageHelper.IfNeedToPng(obj.ImageType))
                        b = Aspose.Cells.Drawing.ImageHelper.MetafileToPng(b, obj.ImageType);
                    System.IO.Stream stream = new System.IO.MemoryStream(b);
                    if (stream.Length != 0)
                    {
                        System.Drawing.Image image = System.Drawing.Image.FromStream(stream);
                        if (image != null && rect.Width != 0 && rect.Height != 0)
                        {
                            // Crop fractions are read first; SetFormatPicture may then replace
                            // image, and the crop is computed from that resulting image's size.
                            // Unlike DrawPicture, effects run before cropping here and no metafile
                            // offset is added.
                            double leftCrop = shape.SourceShape.FormatPicture.LeftCrop;
                            double rightCrop = shape.SourceShape.FormatPicture.RightCrop;
                            double topCrop = shape.SourceShape.FormatPicture.TopCrop;
                            double bottomCrop = shape.SourceShape.FormatPicture.BottomCrop;
                            SetFormatPicture(ref image, shape.SourceShape.FormatPicture);
                            if (leftCrop + rightCrop + topCrop + bottomCrop != 0)
                            {
                                float left = (float)(image.Size.Width * leftCrop);
                                float top = (float)(image.Size.Height * topCrop);
                                float width = (float)(image.Size.Width * (1 - leftCrop - rightCrop));
                                float height = (float)(image.Size.Height * (1 - topCrop - bottomCrop));
                                float off = 0.5f;
                                System.Drawing.RectangleF cropf = new System.Drawing.RectangleF(left - off, top - off,
                                    width + 2 * off,
                                    height + 2 * off);
                                g.DrawImage(image, rect,
                                    cropf,
                                    System.Drawing.GraphicsUnit.Pixel);
                            }
                            else
                            {
                                if (image.Size.Width != 0 && image.Size.Height != 0)
                                {
                                    g.DrawImage(image, shape.X, shape.Y, shape.Width, shape.Height);
                                }
                            }
                        }

                        if (image != null)
                        {
                            image.Dispose();
                        }
                    }

                    // The stream is closed in this branch only, which is the only one that creates
                    // it.
                    stream.Close();
                }

                // Border outside the box with arrowheads cleared and restored, as in DrawPicture.
                if (!shape.Line.IsNoLine)
                {
                    ArrowheadStyleType begin = shape.Line.BeginheadStyle;
                    ArrowheadStyleType end = shape.Line.EndheadStyle;
                    shape.Line.BeginheadStyle = ArrowheadStyleType.None;
                    shape.Line.EndheadStyle = ArrowheadStyleType.None;
                    GarmenixPen pen = UtilShape2007.GetPen(shape.Line);

                    rect.Inflate(shape.Line.Weight / 2, shape.Line.Weight / 2);
                    g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                    shape.Line.BeginheadStyle = begin;
                    shape.Line.EndheadStyle = end;
                }
            }

            /// <summary>
            /// Replaces image, through ref, with grey or bi-level versions at level 127, then with
            /// a brightness and contrast version when either value is non-zero. A zero-size image
            /// is left as it is.
            /// </summary>
            private static void SetFormatPicture(ref System.Drawing.Image image, Aspose.Cells.Drawing.MsoFormatPicture fp)
            {
                if (image.Width == 0 || image.Height == 0)
                {
                }
                else
                {
                    // Grey without bi-level uses the plain grey mode; grey with bi-level uses the
                    // threshold mode at 127. Bi-level without grey changes nothing here.
                    if (!fp.IsBiLevel && fp.IsGray)
                    {
                        image = UtilDrawing.GetImageColorPixelGray(image, image.Width, image.Height, false, 127);
                    }
                    else if (fp.IsBiLevel && fp.IsGray) // CropBitLevel
                        image = UtilDrawing.GetImageColorPixelGray(image, image.Width, image.Height, true, 127);

                    // Brightness and contrast run after the grey step, on its output, using
                    // InnertBrightness and InnerContrast.
                    if (fp.InnertBrightness != 0 || fp.Contrast != 0)
                        image = UtilDrawing.GetImageByBrightnessAndContrast(image, image.Width, image.Height,
                            fp.InnertBrightness, fp.InnerContrast);
                }
            }

            /// <summary>
            /// Returns the rectangle whose corners are where the box's diagonals meet the ellipse
            /// inscribed in it. With semi-axes h and k and slope w = k / h, the intersection works
            /// out to x = h / √2 and y = k / √2, so each side is inset by about 0.293 of its
            /// semi-axis. Example: 100 by 60 gives insets 14.64 and 8.79 and an inner box of about
            /// 70.71 by 42.43.
            /// </summary>
            internal static System.Drawing.RectangleF GetInnerRectOfEllipse(System.Drawing.RectangleF rectangle)
            {
                double h = rectangle.Width / 2;
                double k = rectangle.Height / 2;
                double w = k / h;
                double eq1X1 = Math.Sqrt(1 / (1 / (h * h) + w * w / (k * k)));
                double eqy=Math.Sqrt(1/(1/(h*h*w*w)+1/(k*k)));
                float x = (float)(h - eq1X1);
                float y = (float)(k - eqy);
                System.Drawing.RectangleF rectf = new System.Drawing.RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
                rectf.Inflate(-x, -y);
                return rectf;
            }

            /// <summary>
            /// Builds an oval's text rectangle from two circles: the square inscribed in a circle
            /// of the half short side sets the extent across the short axis, and the one for the
            /// half long side sets the extent along the long axis. For 100 by 60 at the origin this
            /// is (14.64, 8.79, 70.71, 42.43), the same box GetInnerRectOfEllipse returns.
            /// </summary>
            private static RectangleF GetTextRectForOval(RectangleF ovalRect)
            {
                float r = 0;
                float r1 = 0;
                bool isH = true;
                if (ovalRect.Width > ovalRect.Height)
                {
                    isH = true;
                    r = ovalRect.Height / 2;
                    r1 = ovalRect.Width / 2;
                }
                else
                {
                    isH = false;
                    r = ovalRect.Width / 2;
                    r1 = ovalRect.Height / 2;
                }

                var hRect = GetCircleRect(r, ovalRect.Location);
                var wRect = GetCircleRect(r1, ovalRect.Location);
                PointF loc;
                SizeF size;
                if (isH)
                {
                    loc = new PointF(wRect.Left, hRect.Top);
                    size = new SizeF(wRect.Width, hRect.Height);
                }
                else
                {
                    loc = new PointF(hRect.Left, wRect.Top);
                    size = new SizeF(hRect.Width, wRect.Height);
                }

                var rect = new RectangleF(loc, size);
                return rect;
            }

            /// <summary>
            /// Square inscribed in a circle of radius r whose bounding square starts at leftTop:
            /// side 2r·cos 45° = r√2, top-left at the centre less r/√2. Radius 10 gives a side of
            /// about 14.14 at an offset of about 2.93.
            /// </summary>
            private static RectangleF GetCircleRect(float r, PointF leftTop)
            {
                var ox = leftTop.X + r;
                var oy = leftTop.Y + r;
                var angle = Math.PI / 4;
                var x = (float)(ox - r * Math.Cos(angle));
                var y = (float)(oy - r * Math.Sin(angle));
                var hw = (float)(2 * r * Math.Cos(angle));
                return new RectangleF(x, y, hw, hw);
            }

            /// <summary>
            /// Fills OriginalRect with the shape's fill (brush built from a rectangle path) and
            /// strokes the border with arrowheads cleared and then restored.
            /// </summary>
            private static void DrawRectangleBase(AbstractGraphics g, ShapeShape2007 shape)
            {
                if (!shape.Fill.IsNoFill)
                {
                    System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                    path.AddRectangle(shape.OriginalRect);
                    System.Drawing.Brush brush = UtilShape2007.GetFillBrush(shape.Fill, path);
                    g.FillRectangle(brush, shape.OriginalRect);
                }

                if (!shape.Line.IsNoLine)
                {
                    ArrowheadStyleType begin = shape.Line.BeginheadStyle;
                    ArrowheadStyleType end = shape.Line.EndheadStyle;
                    shape.Line.BeginheadStyle = ArrowheadStyleType.None;
                    shape.Line.EndheadStyle = ArrowheadStyleType.None;
                    GarmenixPen pen = UtilShape2007.GetPen(shape.Line);
                    // Thin lines (weight 1 or less) are stroked from ActualRect's corner, thicker
                    // ones from X and Y; both use the shape's Width and Height.
                    if (shape.Line.Weight <= 1)
                    {
                        g.DrawRectangle(pen, shape.ActualRect.X, shape.ActualRect.Y, shape.Width, shape.Height);
                    }
                    else
                    {
                        g.DrawRectangle(pen, shape.X, shape.Y, shape.Width, shape.Height);
                    }

                    shape.Line.BeginheadStyle = begin;
                    shape.Line.EndheadStyle = end;
                }
            }

            /// <summary>
            /// Bevelled button face: control-colour fill, white left highlight, dark bottom and
            /// right lines one pixel in, and a black outer path on the right and below that reaches
            /// Bottom + 1.
            /// </summary>
            private static void DrawBarButton(AbstractGraphics g, RectangleF rect)
            {
                g.FillRectangle(new System.Drawing.SolidBrush(KnownColorUtil.Control), rect.X, rect.Y, rect.Width,
                    rect.Height);
                g.DrawLine(new GarmenixPen(System.Drawing.Color.White), rect.X + 1, rect.Y + 1,
                    rect.X + 1, rect.Bottom - 1);
                g.DrawLine(new GarmenixPen(KnownColorUtil.ControlDark), rect.X + 1, rect.Bottom,
                    rect.Right - 2,
                    rect.Bottom);
                g.DrawLine(new GarmenixPen(KnownColorUtil.ControlDark), rect.Right - 1, rect.Y + 1,
                    rect.Right - 1,
                    rect.Bottom - 1);
                System.Drawing.Drawing2D.GraphicsPath rPath = new System.Drawing.Drawing2D.GraphicsPath();
                rPath.AddLine(rect.Right, rect.Y, rect.Right, rect.Bottom);
                rPath.AddLine(rect.Right - 1, rect.Bottom, rect.Right, rect.Bottom);
                rPath.AddLine(rect.Right - 1, rect.Bottom, rect.Right - 1, rect.Bottom + 1);
                rPath.AddLine(rect.X, rect.Bottom + 1, rect.Right - 1, rect.Bottom + 1);
                g.DrawPath(new GarmenixPen(Color.Black), rPath);
            }

            /// <summary>
            /// From here most methods build the renderer class for one shape kind at the shape's X
            /// and Y and call its DrawShapeGraph; geometry, fill and text for that kind are handled
            /// inside those classes.
            /// </summary>
            internal static void DrawTextPlainText(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeTextPlainTextShape2007 tp = new ShapeTextPlainTextShape2007(g, shape.X, shape.Y, shape);
                tp.DrawShapeGraph();
            }

            internal static void DrawRectangle1(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeRectangleShape2007 tp = new ShapeRectangleShape2007(g, shape.X, shape.Y, shape);
                tp.DrawShapeGraph();
            }

            /// <summary>
            /// DrawTextBox1 hands the whole text box to TextBoxShape2007, unlike DrawTextBox above,
            /// which paints it in this file.
            /// </summary>
            internal static void DrawTextBox1(AbstractGraphics g, ShapeShape2007 shape)
            {
                TextBoxShape2007 tp = new TextBoxShape2007(g, shape.X, shape.Y, shape);
                tp.DrawShapeGraph();
            }

            internal static void DrawSimleFace(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeSmileFaceShape2007 dr = new ShapeSmileFaceShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawRoundedRectangle(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeRoundedRectangleShape2007 dr = new ShapeRoundedRectangleShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeMinusOneCornerRectangle(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeMinusOneCornerRectangleShape2007 dr =
                    new ShapeMinusOneCornerRectangleShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeTriangle(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeTriangleShape2007 dr = new ShapeTriangleShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeRightTriangle(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeRightTriangleShape2007 dr = new ShapeRightTriangleShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeParallelogram(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeParallelogramShape2007 dr = new ShapeParallelogramShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeTrapezoid(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeTrapezoidShape2007 dr = new ShapeTrapezoidShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeDiamond(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeDiamondShape2007 dr = new ShapeDiamondShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeRegularPentagon(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeRegularPentagonShape2007 dr = new ShapeRegularPentagonShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeHexagon(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeHexagonShape2007 dr = new ShapeHexagonShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeOctagon(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeOctagonShape2007 dr = new ShapeOctagonShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeSnipSameCornerRectangle(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeSnipSameCornerRectangleShape2007 dr =
                    new ShapeSnipSameCornerRectangleShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeSnipDiagonalCornerRectangle(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeSnipDiagonalCornerRectangleShape2007 dr =
                    new ShapeSnipDiagonalCornerRectangleShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeSnipRoundSingleCornerRectangle(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeSnipRoundSingleCornerRectangleShape2007 dr =
                    new ShapeSnipRoundSingleCornerRectangleShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeRoundSingleCornerRectangle(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeRoundSingleCornerRectangleShape2007 dr =
                    new ShapeRoundSingleCornerRectangleShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeRoundSameSideCornerRectangle(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeRoundSameSideCornerRectangleShape2007 dr =
                    new ShapeRoundSameSideCornerRectangleShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeRoundDiagonalCornerRectangle(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeRoundDiagonalCornerRectangleShape2007 dr =
                    new ShapeRoundDiagonalCornerRectangleShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            /// <summary>
            /// Drawing is done by the private DrawLine(g, shape) above, which picks end points from
            /// LineDrawType, shortens open arrowheads and adds the outer shadow.
            /// </summary>
            internal static void DrawShapeArrow(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeArrowShape2007 dr = new ShapeArrowShape2007(g, shape.X, shape.Y, shape);
                ShapeHelperShape2007.DrawLine(g, shape);
            }

            internal static void DrawShapeRectangularCallout(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeRectangularCalloutShape2007 dr = new ShapeRectangularCalloutShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeEllipseCallout(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeEllipseCalloutShape2007 dr = new ShapeEllipseCalloutShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeRightArrow(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeRightArrowShape2007 dr = new ShapeRightArrowShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeLeftArrow(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeLeftArrowShape2007 dr = new ShapeLeftArrowShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeUpArrow(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeUpArrowShape2007 dr = new ShapeUpArrowShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeDownArrow(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeDownArrowShape2007 dr = new ShapeDownArrowShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeLeftRightArrow(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeLeftRightArrowShape2007 dr = new ShapeLeftRightArrowShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeUpDownArrow(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeUpDownArrowShape2007 dr = new ShapeUpDownArrowShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeCube(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeCubeShape2007 dr = new ShapeCubeShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeCan(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeCanShape2007 dr = new ShapeCanShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeFlowChartOr(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeFlowChartOrShape2007 dr = new ShapeFlowChartOrShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeCross(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeCrossShape2007 dr = new ShapeCrossShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeDiagonalStripe(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeDiagonalStripeShape2007 dr = new ShapeDiagonalStripeShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeFrame(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeFrameShape2007 dr = new ShapeFrameShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapePlaque(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapePlaqueShape2007 dr = new ShapePlaqueShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeLine(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeLineShape2007 dr = new ShapeLineShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeLine2(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeLine2Shape2007 dr = new ShapeLine2Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeArrow2(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeArrow2Shape2007 dr = new ShapeArrow2Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeArc(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeArcShape2007 dr = new ShapeArcShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeLShape(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeLShape2007 dr = new ShapeLShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeHalfFrame(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeHalfFrameShape2007 dr = new ShapeHalfFrameShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeElbowConnector(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeElbowConnectorShape2007 dr = new ShapeElbowConnectorShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeBentConnector2(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeBentConnector2Shape2007 dr = new ShapeBentConnector2Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeBentConnector4(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeBentConnector4Shape2007 dr = new ShapeBentConnector4Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeBentConnector5(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeBentConnector5Shape2007 dr = new ShapeBentConnector5Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeDoubleBracket(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeDoubleBracketShape2007 dr = new ShapeDoubleBracketShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeDoubleBrace(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeDoubleBraceShape2007 dr = new ShapeDoubleBraceShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeMathPlus(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeMathPlusShape2007 dr = new ShapeMathPlusShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeMathMinus(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeMathMinusShape2007 dr = new ShapeMathMinusShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeMathMultiply(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeMathMultiplyShape2007 dr = new ShapeMathMultiplyShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeMathEqual(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeMathEqualShape2007 dr = new ShapeMathEqualShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeMathDivide(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeMathDivideShape2007 dr = new ShapeMathDivideShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeLeftBrace(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeLeftBraceShape2007 dr = new ShapeLeftBraceShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeRightBrace(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeRightBraceShape2007 dr = new ShapeRightBraceShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeHeptagon(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeHeptagonShape2007 dr = new ShapeHeptagonShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeDecagon(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeDecagonShape2007 dr = new ShapeDecagonShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeDodecagon(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeDodecagonShape2007 dr = new ShapeDodecagonShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapePie(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapePieShape2007 dr = new ShapePieShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeChord(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeChordShape2007 dr = new ShapeChordShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeTeardrop(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeTeardropShape2007 dr = new ShapeTeardropShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeHeart(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeHeartShape2007 dr = new ShapeHeartShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeLightningBolt(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeLightningBoltShape2007 dr = new ShapeLightningBoltShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeBevel(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeBevelShape2007 dr = new ShapeBevelShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeDonut(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeDonutShape2007 dr = new ShapeDonutShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeBlockArc(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeBlockArcShape2007 dr = new ShapeBlockArcShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeFoldedCorner(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeFoldedCornerShape2007 dr = new ShapeFoldedCornerShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeFlowchartProcess(AbstractGraphics g, ShapeShape2007 shape)
            {
                FlowchartProcessShape2007 dr = new FlowchartProcessShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawFlowchartPredefinedProcess(AbstractGraphics g, ShapeShape2007 shape)
            {
                FlowchartPredefinedProcessShape2007 dr =
                    new FlowchartPredefinedProcessShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawFlowchartInternalStorage(AbstractGraphics g, ShapeShape2007 shape)
            {
                FlowchartInternalStorageShape2007 dr = new FlowchartInternalStorageShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawFlowchartTerminator(AbstractGraphics g, ShapeShape2007 shape)
            {
                FlowchartTerminatorShape2007 dr = new FlowchartTerminatorShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawFlowchartManualInput(AbstractGraphics g, ShapeShape2007 shape)
            {
                FlowchartManualInputShape2007 dr = new FlowchartManualInputShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawFlowchartManualOperation(AbstractGraphics g, ShapeShape2007 shape)
            {
                FlowchartManualOperationShape2007 dr = new FlowchartManualOperationShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawFlowchartOffPageConnector(AbstractGraphics g, ShapeShape2007 shape)
            {
                FlowchartOffPageConnectorShape2007 dr =
                    new FlowchartOffPageConnectorShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawFlowchartCard(AbstractGraphics g, ShapeShape2007 shape)
            {
                FlowchartCardShape2007 dr = new FlowchartCardShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawFlowchartPunchedTape(AbstractGraphics g, ShapeShape2007 shape)
            {
                FlowchartPunchedTapeShape2007 dr = new FlowchartPunchedTapeShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawFlowChartSummingJunction(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeFlowChartSummingJunctionShape2007 dr =
                    new ShapeFlowChartSummingJunctionShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawFlowchartCollate(AbstractGraphics g, ShapeShape2007 shape)
            {
                FlowchartCollateShape2007 dr = new FlowchartCollateShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawFlowchartSort(AbstractGraphics g, ShapeShape2007 shape)
            {
                FlowchartSortShape2007 dr = new FlowchartSortShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawFlowchartMerge(AbstractGraphics g, ShapeShape2007 shape)
            {
                FlowchartMergeShape2007 dr = new FlowchartMergeShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawFlowchartStoredData(AbstractGraphics g, ShapeShape2007 shape)
            {
                FlowchartStoredDataShape2007 dr = new FlowchartStoredDataShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawFlowchartDelay(AbstractGraphics g, ShapeShape2007 shape)
            {
                FlowchartDelayShape2007 dr = new FlowchartDelayShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawSequentialAccessStorage(AbstractGraphics g, ShapeShape2007 shape)
            {
                FlowchartSequentialAccessStorageShape2007 dr =
                    new FlowchartSequentialAccessStorageShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawFlowchartMagneticDisk(AbstractGraphics g, ShapeShape2007 shape)
            {
                FlowchartMagneticDiskShape2007 dr = new FlowchartMagneticDiskShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawFlowchartDirectAccessStorage(AbstractGraphics g, ShapeShape2007 shape)
            {
                FlowchartDirectAccessStorageShape2007 dr =
                    new FlowchartDirectAccessStorageShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawFlowchartDisplay(AbstractGraphics g, ShapeShape2007 shape)
            {
                FlowchartDisplayShape2007 dr = new FlowchartDisplayShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            /// <summary>
            /// Explosion1 is drawn by ShapeExplosionShape2007 and Explosion2 by
            /// ShapeExplosion1Shape2007; GetConnectionPoints pairs the two types with the same
            /// classes.
            /// </summary>
            internal static void DrawShapeExplosion1(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeExplosionShape2007 dr = new ShapeExplosionShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeExplosion2(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeExplosion1Shape2007 dr = new ShapeExplosion1Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeQuadArrow(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeQuadArrowShape2007 dr = new ShapeQuadArrowShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeCloud(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeCloudShape2007 dr = new ShapeCloudShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeSun(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeSunShape2007 dr = new ShapeSunShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeLeftRightUpArrow(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeLeftRightUpArrowShape2007 dr = new ShapeLeftRightUpArrowShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeBentArrow(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeBentArrowShape2007 dr = new ShapeBentArrowShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeUTurnArrow(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeUTurnArrowShape2007 dr = new ShapeUTurnArrowShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeLeftUpArrow(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeLeftUpArrowShape2007 dr = new ShapeLeftUpArrowShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeBentUpArrow(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeBentUpArrowShape2007 dr = new ShapeBentUpArrowShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeCurvedRightArrow(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeCurvedRightArrowShape2007 dr = new ShapeCurvedRightArrowShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeNotchedRightArrow(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeNotchedRightArrowShape2007 dr = new ShapeNotchedRightArrowShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapePentagon(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapePentagonShape2007 dr = new ShapePentagonShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeChevron(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeChevronShape2007 dr = new ShapeChevronShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeRightArrowCallout(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeRightArrowCalloutShape2007 dr = new ShapeRightArrowCalloutShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeDownArrowCallout(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeDownArrowCalloutShape2007 dr = new ShapeDownArrowCalloutShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeMoon(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeMoonShape2007 dr = new ShapeMoonShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            /// <summary>
            /// DrawShapeFreeform and DrawFreeform further down both use ShapeFreeformShape2007.
            /// </summary>
            internal static void DrawShapeFreeform(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeFreeformShape2007 dr = new ShapeFreeformShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapePointStar4(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapePointStar4Shape2007 dr = new ShapePointStar4Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapePointStar5(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapePointStar5Shape2007 dr = new ShapePointStar5Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapePointStar6(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapePointStar6Shape2007 dr = new ShapePointStar6Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapePointStar7(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapePointStar7Shape2007 dr = new ShapePointStar7Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapePointStar8(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapePointStar8Shape2007 dr = new ShapePointStar8Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapePointStar10(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapePointStar10Shape2007 dr = new ShapePointStar10Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapePointStar12(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapePointStar12Shape2007 dr = new ShapePointStar12Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapePointStar16(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapePointStar16Shape2007 dr = new ShapePointStar16Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapePointStar24(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapePointStar24Shape2007 dr = new ShapePointStar24Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapePointStar32(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapePointStar32Shape2007 dr = new ShapePointStar32Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeRoundedRectangularCallout(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeRoundedRectangularCalloutShape2007 dr =
                    new ShapeRoundedRectangularCalloutShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawFlowchartDocument(AbstractGraphics g, ShapeShape2007 shape)
            {
                FlowchartDocumentShape2007 dr = new FlowchartDocumentShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawFlowchartMultidocument(AbstractGraphics g, ShapeShape2007 shape)
            {
                FlowchartMultidocumentShape2007 dr = new FlowchartMultidocumentShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawFlowchartData(AbstractGraphics g, ShapeShape2007 shape)
            {
                FlowchartDataShape2007 dr = new FlowchartDataShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeNoSymbol(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeNoSymbolShape2007 dr = new ShapeNoSymbolShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawShapeNotEqual(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeNotEqualShape2007 dr = new ShapeNotEqualShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawLeftArrowCallout(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeLeftArrowCalloutShape2007 dr = new ShapeLeftArrowCalloutShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawUpArrowCallout(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeUpArrowCalloutShape2007 dr = new ShapeUpArrowCalloutShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawLeftRightArrowCallout(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeLeftRightArrowCalloutShape2007 dr =
                    new ShapeLeftRightArrowCalloutShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawQuadArrowCallout(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeQuadArrowCalloutShape2007 dr = new ShapeQuadArrowCalloutShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawStripedRightArrow(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeStripedRightArrowShape2007 dr = new ShapeStripedRightArrowShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawLineBorder1Callout(AbstractGraphics g, ShapeShape2007 shape)
            {
                LineCalloutWithBorder1Shape2007 dr = new LineCalloutWithBorder1Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawLine1Callout(AbstractGraphics g, ShapeShape2007 shape)
            {
                LineCallout1Shape2007 dr = new LineCallout1Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawLineBorder2Callout(AbstractGraphics g, ShapeShape2007 shape)
            {
                LineCalloutWithBorder2Shape2007 dr = new LineCalloutWithBorder2Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            /// <summary>
            /// DrawLine2Callout is drawn by LineCallout3Shape2007, and DrawLine3Callout below by
            /// LineCallout4Shape2007.
            /// </summary>
            internal static void DrawLine2Callout(AbstractGraphics g, ShapeShape2007 shape)
            {
                LineCallout3Shape2007 dr = new LineCallout3Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawLineBorder3Callout(AbstractGraphics g, ShapeShape2007 shape)
            {
                LineCalloutWithBorder3Shape2007 dr = new LineCalloutWithBorder3Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawLine3Callout(AbstractGraphics g, ShapeShape2007 shape)
            {
                LineCallout4Shape2007 dr = new LineCallout4Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawAccentBorderCallout1(AbstractGraphics g, ShapeShape2007 shape)
            {
                AccentBorderCallout1Shape2007 dr = new AccentBorderCallout1Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawAccentCallout1(AbstractGraphics g, ShapeShape2007 shape)
            {
                AccentCallout1Shape2007 dr = new AccentCallout1Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawAccentBorderCallout2(AbstractGraphics g, ShapeShape2007 shape)
            {
                AccentBorderCallout2Shape2007 dr = new AccentBorderCallout2Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawAccentCallout2(AbstractGraphics g, ShapeShape2007 shape)
            {
                AccentCallout2Shape2007 dr = new AccentCallout2Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawAccentBorderCallout3(AbstractGraphics g, ShapeShape2007 shape)
            {
                AccentBorderCallout3Shape2007 dr = new AccentBorderCallout3Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawAccentCallout3(AbstractGraphics g, ShapeShape2007 shape)
            {
                AccentCallout3Shape2007 dr = new AccentCallout3Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawCloudCallout(AbstractGraphics g, ShapeShape2007 shape)
            {
                CloudCalloutShape2007 dr = new CloudCalloutShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawVerticalScroll(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeVerticalScrollShape2007 dr = new ShapeVerticalScrollShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawHorizontalScroll(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeHorizontalScrollShape2007 dr = new ShapeHorizontalScrollShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawUpRibbon(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeUpRibbonShape2007 dr = new ShapeUpRibbonShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawDownRibbon(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeDownRibbonShape2007 dr = new ShapeDownRibbonShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawWave(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeWaveShape2007 dr = new ShapeWaveShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawDoubleWave(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeDoubleWaveShape2007 dr = new ShapeDoubleWaveShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawCurvedConnector(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeCurvedConnectorShape2007 dr = new ShapeCurvedConnectorShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawCurvedConnector2(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeCurvedConnector2Shape2007 dr = new ShapeCurvedConnector2Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawCurvedUpArrow(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeCurvedUpArrowShape2007 dr = new ShapeCurvedUpArrowShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawCurvedDownArrow(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeCurvedDownArrowShape2007 dr = new ShapeCurvedDownArrowShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawCurvedLeftArrow(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeCurvedLeftArrowShape2007 dr = new ShapeCurvedLeftArrowShape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            internal static void DrawFreeform(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeFreeformShape2007 fr = new ShapeFreeformShape2007(g, shape.X, shape.Y, shape);
                fr.DrawShapeGraph();
            }

            internal static void DrawLeftBracket(AbstractGraphics g, ShapeShape2007 shape)
            {
                LeftBracketShape2007 lb = new LeftBracketShape2007(g, shape.X, shape.Y, shape);
                lb.DrawShapeGraph();
            }

            internal static void DrawRightBracket(AbstractGraphics g, ShapeShape2007 shape)
            {
                RightBracketShape2007 lb = new RightBracketShape2007(g, shape.X, shape.Y, shape);
                lb.DrawShapeGraph();
            }

            internal static void DrawCircularArrow(AbstractGraphics g, ShapeShape2007 shape)
            {
                CircularArrowShape2007 lb = new CircularArrowShape2007(g, shape.X, shape.Y, shape);
                lb.DrawShapeGraph();
            }

            internal static void DrawLeftCircularArrow(AbstractGraphics g, ShapeShape2007 shape)
            {
                LeftCircularArrowShape2007 lb = new LeftCircularArrowShape2007(g, shape.X, shape.Y, shape);
                lb.DrawShapeGraph();
            }

            internal static void DrawCurvedDownRibbon(AbstractGraphics g, ShapeShape2007 shape)
            {
                CurvedDownRibbonShape2007 lb = new CurvedDownRibbonShape2007(g, shape.X, shape.Y, shape);
                lb.DrawShapeGraph();
            }

            internal static void DrawCurvedUpRibbon(AbstractGraphics g, ShapeShape2007 shape)
            {
                CurvedUpRibbonShape2007 lb = new CurvedUpRibbonShape2007(g, shape.X, shape.Y, shape);
                lb.DrawShapeGraph();
            }

            internal static void DrawCurvedConnector4(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeCurvedConnector4Shape2007 dr = new ShapeCurvedConnector4Shape2007(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            /// <summary>
            /// Draws a scroll bar control with 17 px buttons: the top button with a triangle, a
            /// thumb button positioned by the value, and the bottom button with the triangle turned
            /// 180 degrees.
            /// </summary>
            internal static void DrawControlTypeScrollBar(AbstractGraphics g, ShapeShape2007 shape)
            {
                RectangleF rect = shape.OriginalRect;
                g.FillRectangle(new System.Drawing.SolidBrush(Color.FromArgb(240, 240, 240)), rect);
                float range = shape.Max - shape.Min;
                float currentValue = shape.CurrentValue;
                float buttonRectHeigt = 17;
                float triangleWidth = 9;
                float triangleHeigt = 5;
                //Create scrollBar top rectangle
                RectangleF topRect = new System.Drawing.RectangleF(rect.X, rect.Y, rect.Width, buttonRectHeigt);
                DrawRectangularButton(g, topRect, false);
                DrawTriangle(g, topRect, triangleWidth, triangleHeigt, 0);

                //Draw middle button
                float cpoint = rect.Y + buttonRectHeigt + (rect.Height - 3 * buttonRectHeigt) * (currentValue - shape.Min) / range;
                RectangleF middleRect = new System.Drawing.RectangleF(rect.X, cpoint, rect.Width, buttonRectHeigt);
                DrawRectangularButton(g, middleRect, false);

                //Create scrollBar bottom rectangle
                RectangleF bottomRect = new RectangleF(rect.X, rect.Bottom - buttonRectHeigt, rect.Width,
                    buttonRectHeigt);
                DrawRectangularButton(g, bottomRect, false);
                DrawTriangle(g, bottomRect, triangleWidth, triangleHeigt, 180);
            }

            /// <summary>
            /// Raised or pressed bevel from half-pixel pens over a light grey fill: raised puts the
            /// light greys on the top and left and the dark greys on the bottom and right, and
            /// pressed puts the dark greys on the top and left. Every call in this file asks for
            /// raised.
            /// </summary>
            private static void DrawRectangularButton(AbstractGraphics g, System.Drawing.RectangleF rect,
                bool isPress)
            {
                float width = 0.5f;
                GarmenixPen pen1Out = new GarmenixPen(Color.FromArgb(105, 105, 105), width);
                GarmenixPen pen2Out = new GarmenixPen(Color.FromArgb(160, 160, 160), width);
                GarmenixPen pen3Out = new GarmenixPen(Color.FromArgb(227, 227, 227), width);
                GarmenixPen pen4Out = new GarmenixPen(Color.FromArgb(255, 255, 255), width);
                System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(Color.FromArgb(240, 240, 240));
                g.FillRectangle(brush, rect);
                if (isPress)
                {
                    float ey = rect.Top + rect.Height;
                    g.DrawLine(pen3Out, rect.Left + width, ey, rect.Right - width, ey);
                    g.DrawLine(pen1Out, rect.Left, rect.Top, rect.Left, ey);
                    g.DrawLine(pen2Out, rect.Left + width, rect.Top, rect.Left + width, ey - width);
                    g.DrawLine(pen1Out, rect.Left, rect.Top, rect.Right - width, rect.Top);
                    g.DrawLine(pen2Out, rect.Left + width, rect.Top + width, rect.Right - width, rect.Top + width);
                    g.DrawLine(pen3Out, rect.Right - width, rect.Top + width, rect.Right - width,
                        rect.Y + rect.Height);
                }
                else
                {
                    float ey = rect.Top + rect.Height;
                    g.DrawLine(pen1Out, rect.Left, ey, rect.Right - width, ey);
                    g.DrawLine(pen2Out, rect.Left + width, ey - width, rect.Right - 2 * width, ey - width);
                    g.DrawLine(pen3Out, rect.Left, rect.Top, rect.Left, ey - width);
                    g.DrawLine(pen4Out, rect.Left + width, rect.Top, rect.Left + width, ey - 2 * width);
                    g.DrawLine(pen3Out, rect.Left, rect.Top, rect.Right - width, rect.Top);
                    g.DrawLine(pen4Out, rect.Left + width, rect.Top + width, rect.Right - 2 * width, rect.Top + width);
                    g.DrawLine(pen1Out, rect.Right - width, rect.Top, rect.Right - width, rect.Y + rect.Height);
                    g.DrawLine(pen2Out, rect.Right - 2 * width, rect.Top + width, rect.Right - 2 * width,
                        rect.Y + rect.Height - width);
                }
            }

            /// <summary>
            /// Builds an upward triangle centred in rect (apex at the top, base triangleHeigt
            /// lower) and fills it after rotating by Angle about rect's centre, inside a saved
            /// state so the rotation does not outlive the call. Angle 180 turns it to point down in
            /// the same place.
            /// </summary>
            private static void DrawTriangle(AbstractGraphics g, System.Drawing.RectangleF rect, float triangleWidth,
                float triangleHeigt, float Angle)
            {
                PointF top = new PointF();
                top.X = rect.X + rect.Width / 2;
                top.Y = rect.Y + (rect.Height - triangleHeigt) / 2;
                PointF leftBottom = new PointF();
                leftBottom.X = top.X - triangleWidth / 2;
                leftBottom.Y = top.Y + triangleHeigt;
                PointF rightBottom = new PointF();
                rightBottom.X = top.X + triangleWidth / 2;
                rightBottom.Y = top.Y + triangleHeigt;
                System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                path.StartFigure();
                path.AddLine(top, leftBottom);
                path.AddLine(leftBottom, rightBottom);
                path.CloseFigure();
                System.Drawing.PointF center =
                    new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
                System.Drawing.Drawing2D.GraphicsState state;
                state = g.Save();
                System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
                matrix.RotateAt(Angle, center);
                g.MultiplyTransform(matrix);
                g.FillPath(Brushes.Black, path);
                g.Restore(state);
            }

            /// <summary>
            /// num_teeth is set before DrawShapeGraph so the gear is drawn with six teeth.
            /// </summary>
            internal static void DrawGear6(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeGearShape2007 gs = new ShapeGearShape2007(g, shape.X, shape.Y, shape);
                gs.num_teeth = 6;
                gs.DrawShapeGraph();
            }

            /// <summary>
            /// Same as DrawGear6 with nine teeth; the count must be assigned before DrawShapeGraph.
            /// </summary>
            internal static void DrawGear9(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeGearShape2007 gs = new ShapeGearShape2007(g, shape.X, shape.Y, shape);
                gs.num_teeth = 9;
                gs.DrawShapeGraph();
            }

            internal static void DrawShapeLeftRightRibbon(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeLeftRightRibbonShape2007 lr = new ShapeLeftRightRibbonShape2007(g, shape.X, shape.Y, shape);
                lr.DrawShapeGraph();
            }

            internal static void DrawODSShape(AbstractGraphics g, ShapeShape2007 shape)
            {
                OdsShape2007 os = new OdsShape2007(g, shape.X, shape.Y, shape);
                os.DrawShapeGraph();
            }

            /// <summary>
            /// Returns a shape's connection points: a per-type helper computes them in the shape's
            /// unrotated Left/Top box, some also from its Geometry, and the flip-and-rotate about
            /// the box centre is then applied in place. Types not listed give an empty array and no
            /// transform.
            /// </summary>
            internal static System.Drawing.PointF[] GetConnectionPoints(Aspose.Cells.Drawing.Shape shape)
            {
                PointF[] points = new PointF[]{};
                RectangleF rectShape = new RectangleF(shape.Left, shape.Top, shape.Width, shape.Height);
                switch (shape.AutoShapeType)
                {
                    case Aspose.Cells.Drawing.AutoShapeType.Rectangle:
                    case Aspose.Cells.Drawing.AutoShapeType.RoundedRectangle:
                    case Aspose.Cells.Drawing.AutoShapeType.Diamond:
                    case Aspose.Cells.Drawing.AutoShapeType.Plaque:
                    case Aspose.Cells.Drawing.AutoShapeType.Star32:
                    case Aspose.Cells.Drawing.AutoShapeType.FoldedCorner:
                    case Aspose.Cells.Drawing.AutoShapeType.PictureFrame:
                    case Aspose.Cells.Drawing.AutoShapeType.QuadArrow:
                    case Aspose.Cells.Drawing.AutoShapeType.LeftRightArrowCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.QuadArrowCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.Star24:
                    case Aspose.Cells.Drawing.AutoShapeType.FlowChartProcess:
                    case Aspose.Cells.Drawing.AutoShapeType.FlowChartDecision:
                    case Aspose.Cells.Drawing.AutoShapeType.FlowChartPredefinedProcess:
                    case Aspose.Cells.Drawing.AutoShapeType.FlowChartInternalStorage:
                    case Aspose.Cells.Drawing.AutoShapeType.FlowChartSort:
                    case Aspose.Cells.Drawing.AutoShapeType.FlowChartSequentialAccessStorage:
                    case Aspose.Cells.Drawing.AutoShapeType.FlowChartDisplay:
                    case Aspose.Cells.Drawing.AutoShapeType.FlowChartDelay:
                    case Aspose.Cells.Drawing.AutoShapeType.FlowChartAlternateProcess:
                    case Aspose.Cells.Drawing.AutoShapeType.Sun:
                    case Aspose.Cells.Drawing.AutoShapeType.DoubleBracket:
                    case Aspose.Cells.Drawing.AutoShapeType.DoubleBrace:
                    case Aspose.Cells.Drawing.AutoShapeType.Star4:
                    case Aspose.Cells.Drawing.AutoShapeType.TextBox:
                    case Aspose.Cells.Drawing.AutoShapeType.RoundSingleCornerRectangle:
                    case Aspose.Cells.Drawing.AutoShapeType.Frame:
                        // Types with the same point layout share a helper; all these take the
                        // points from TextBoxShape2007.
                        points = TextBoxShape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Cross:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder2:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder3:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder4:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar2:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar3:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar4:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder2:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder3:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder4:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder1:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar1:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder1:
                    case Aspose.Cells.Drawing.AutoShapeType.RoundSameSideCornerRectangle:
                    case Aspose.Cells.Drawing.AutoShapeType.RoundDiagonalCornerRectangle:
                    case Aspose.Cells.Drawing.AutoShapeType.SnipRoundSingleCornerRectangle:
                    case Aspose.Cells.Drawing.AutoShapeType.SnipSingleCornerRectangle:
                    case Aspose.Cells.Drawing.AutoShapeType.SnipSameSideCornerRectangle:
                    case Aspose.Cells.Drawing.AutoShapeType.SnipDiagonalCornerRectangle:
                    case Aspose.Cells.Drawing.AutoShapeType.Pie:
                    case Aspose.Cells.Drawing.AutoShapeType.Cloud:
                        // These take the points from ShapeMinusOneCornerRectangleShape2007's
                        // layout.
                        points = ShapeMinusOneCornerRectangleShape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Oval:
                    case Aspose.Cells.Drawing.AutoShapeType.Donut:
                    case Aspose.Cells.Drawing.AutoShapeType.NoSymbol:
                    case Aspose.Cells.Drawing.AutoShapeType.SmileyFace:
                    case Aspose.Cells.Drawing.AutoShapeType.FlowChartSummingJunction:
                    case Aspose.Cells.Drawing.AutoShapeType.FlowChartOr:
                        // Round shapes, including donut, smiley face and the two flowchart
                        // circles, use the oval layout.
                        points = ShapeOvalShape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.IsoscelesTriangle:
                    case Aspose.Cells.Drawing.AutoShapeType.TextTriangle:
                        points = ShapeTriangleShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.RightTriangle:
                        points = ShapeRightTriangleShape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Parallelogram:
                    case Aspose.Cells.Drawing.AutoShapeType.FlowChartData:
                        points = ShapeParallelogramShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Trapezoid:
                        points = ShapeTrapezoidShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.RegularPentagon:
                        points = ShapeRegularPentagonShape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Hexagon:
                        points = ShapeHexagonShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Heptagon:
                        points = ShapeHeptagonShape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Octagon:
                        points = ShapeOctagonShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Decagon:
                        points = ShapeDecagonShape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Dodecagon:
                        points = ShapeDodecagonShape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Chord:
                        points = ShapeChordShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Teardrop:
                        points = ShapeTeardropShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.HalfFrame:
                        points = ShapeHalfFrameShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.L_Shape:
                        points = ShapeLShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.DiagonalStripe:
                        points = ShapeDiagonalStripeShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Can:
                        points = ShapeCanShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Cube:
                        points = ShapeCubeShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Bevel:
                        points = ShapeBevelShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.BlockArc:
                        points = ShapeBlockArcShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Heart:
                        points = ShapeHeartShape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.LightningBolt:
                        points = ShapeLightningBoltShape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Moon:
                        points = ShapeMoonShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Arc:
                        points = ShapeArcShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.LeftBracket:
                    case Aspose.Cells.Drawing.AutoShapeType.LeftBrace:
                        points = LeftBracketShape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.RightBracket:
                    case Aspose.Cells.Drawing.AutoShapeType.RightBrace:
                        points = RightBracketShape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.RightArrow:
                    case Aspose.Cells.Drawing.AutoShapeType.StripedRightArrow:
                        points = ShapeRightArrowShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.LeftArrow:
                        points = ShapeLeftArrowShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.UpArrow:
                        points = ShapeUpArrowShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.DownArrow:
                        points = ShapeDownArrowShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.LeftRightArrow:
                        points = ShapeLeftRightArrowShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.UpDownArrow:
                        points = ShapeUpDownArrowShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.LeftRightUpArrow:
                        points = ShapeLeftRightUpArrowShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.BentArrow:
                        points = ShapeBentArrowShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.UTurnArrow:
                        points = ShapeUTurnArrowShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.LeftUpArrow:
                        points = ShapeLeftUpArrowShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.BentUpArrow:
                        points = ShapeBentUpArrowShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.CurvedRightArrow:
                        points = ShapeCurvedRightArrowShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.CurvedLeftArrow:
                        points = ShapeCurvedLeftArrowShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.CurvedUpArrow:
                        points = ShapeCurvedUpArrowShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.CurvedDownArrow:
                        points = ShapeCurvedDownArrowShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.NotchedRightArrow:
                        points = ShapeCurvedDownArrowShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.HomePlate:
                        points = ShapePentagonShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Chevron:
                        points = ShapeChevronShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.RightArrowCallout:
                        points = ShapeRightArrowCalloutShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.DownArrowCallout:
                        points = ShapeDownArrowCalloutShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.LeftArrowCallout:
                        points = ShapeLeftArrowCalloutShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.UpArrowCallout:
                        points = ShapeUpArrowCalloutShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.CircularArrow:
                        points = CircularArrowShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.MathPlus:
                        points = ShapeMathPlusShape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.MathMinus:
                        points = ShapeMathMinusShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.MathMultiply:
                        points = ShapeMathMultiplyShape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.MathDivide:
                        points = ShapeMathDivideShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.MathEqual:
                        points = ShapeMathDivideShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.MathNotEqual:
                        points = ShapeNotEqualShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.FlowChartDocument:
                        points = FlowchartDocumentShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.FlowChartPunchedTape:
                        points = FlowchartPunchedTapeShape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.FlowChartCollate:
                        points = FlowchartCollateShape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.FlowChartExtract:
                    case Aspose.Cells.Drawing.AutoShapeType.FlowChartMerge:
                        points = FlowchartMergeShape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.FlowChartStoredData:
                        points = FlowchartStoredDataShape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.FlowChartMagneticDisk:
                        points = FlowchartMagneticDiskShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.FlowChartDirectAccessStorage:
                        points = FlowchartDirectAccessStorageShape2007.GetConnectionPoints(rectShape,
                            shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Explosion1:
                        points = ShapeExplosionShape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Explosion2:
                        points = ShapeExplosion1Shape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Star5:
                        points = ShapePointStar5Shape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Star6:
                        points = ShapePointStar6Shape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Star7:
                        points = ShapePointStar7Shape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Star8:
                        points = ShapePointStar8Shape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Star10:
                        points = ShapePointStar10Shape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Star12:
                        points = ShapePointStar12Shape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Star16:
                        points = ShapePointStar16Shape2007.GetConnectionPoints(rectShape);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.UpRibbon:
                    case Aspose.Cells.Drawing.AutoShapeType.CurvedUpRibbon:
                        points = ShapeUpRibbonShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.DownRibbon:
                    case Aspose.Cells.Drawing.AutoShapeType.CurvedDownRibbon:
                        points = ShapeDownRibbonShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.VerticalScroll:
                        points = ShapeVerticalScrollShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.HorizontalScroll:
                        points = ShapeHorizontalScrollShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Wave:
                        points = ShapeWaveShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.DoubleWave:
                        points = ShapeDoubleWaveShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.RectangularCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.RoundedRectangularCallout:
                        points = ShapeRectangularCalloutShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.OvalCallout:
                        points = ShapeEllipseCalloutShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.CloudCallout:
                        points = CloudCalloutShape2007.GetConnectionPoints(rectShape, shape.Geometry);
                        break;
                    default:
                        break;
                }

                // The transform is built only when a helper returned points to move.
                if (points.Length != 0)
                {
                    var m = CalcTransform(shape, rectShape);
                    m.TransformPoints(points);
                }

                return points;
            }

            /// <summary>
            /// Same flip-and-rotate as CalcTransform(ShapeShape2007, bool), but from the worksheet
            /// Shape's flip flags and RotationAngle and the given box; only the flip translation
            /// goes through ToPointNetNoChange, and the pivot is the plain centre.
            /// </summary>
            private static System.Drawing.Drawing2D.Matrix CalcTransform(Aspose.Cells.Drawing.Shape frame,
                RectangleF r)
            {
                float cx = r.X + r.Width / 2;
                float cy = r.Y + r.Height / 2;
                System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix(
                    frame.IsFlippedHorizontally ? -1 : 1, 0,
                    0, frame.IsFlippedVertically ? -1 : 1,
                    frame.IsFlippedHorizontally ? (cx * 2).ToPointNetNoChange() : 0,
                    frame.IsFlippedVertically ? (cy * 2).ToPointNetNoChange() : 0);
                m.RotateAt(
                    frame.IsFlippedHorizontally ^ frame.IsFlippedVertically
                        ? -(float)frame.RotationAngle
                        : (float)frame.RotationAngle,
                    new PointF(cx, cy));
                return m;
            }

            internal static void DrawPieWedge(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapePieWedge dr = new ShapePieWedge(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }

            /// <summary>
            /// Draws a dialog frame: skipped for hidden or zero-size shapes, background in the fill
            /// colour or light grey, border, a title bar up to 17 px high shifted one pixel up and
            /// left, and the caption clipped to the bar. The saved state brings the clip back.
            /// </summary>
            internal static void DrawDialogBox(AbstractGraphics g, ShapeShape2007 shape)
            {
                if (shape.SourceShape.IsHidden || shape.OriginalRect.Width == 0 || shape.OriginalRect.Height == 0)
                {
                    return;
                }

                System.Drawing.Drawing2D.GraphicsState state = g.Save();
                Color backColor = System.Drawing.Color.FromArgb(240, 240, 240);
                Color titleBackColor = Color.FromArgb(191, 205, 219);
                // The fill colour replaces the grey only when a fill type is set and the fill is
                // not "no fill".
                if (shape.Fill.FillType != Aspose.Cells.Drawing.FillType.None && !shape.Fill.IsNoFill)
                {
                    backColor = shape.Fill.FillColor;
                }

                RectangleF orignalRect = shape.OriginalRect;
                // draw back ground
                g.FillRectangle(new System.Drawing.SolidBrush(backColor),
                    orignalRect.X, orignalRect.Y, orignalRect.Width, orignalRect.Height);
                GarmenixPen pen = UtilShape2007.GetPen(shape.Line);
                g.DrawRectangle(pen, orignalRect.X, orignalRect.Y, orignalRect.Width, orignalRect.Height);
                // draw head part
                float tw = 17;
                // On shapes shorter than 17 px the title bar takes the whole height.
                if (orignalRect.Height < tw)
                {
                    tw = orignalRect.Height;
                }

                RectangleF titleRect =
                    new RectangleF(orignalRect.X - 1, orignalRect.Y - 1,
                        orignalRect.Width, tw);
                g.FillRectangle(new System.Drawing.SolidBrush(titleBackColor),
                    titleRect.X, titleRect.Y, titleRect.Width, titleRect.Height);
                // Clipping to the bar keeps the caption from running into the dialog body.
                g.SetClip(titleRect);
                UtilShape2007.DrawText(g, shape, titleRect, shape.Text,
                    shape.TextOrientation,
                    shape.Font,
                    shape.FontColor,
                    shape.TextHorizontalAlignment,
                    shape.TextVerticalAlignment,
                    shape.TextDirection);
                g.Restore(state);
            }

            /// <summary>
            /// Chart-extension shapes go through ShapeChartX, following the same
            /// build-then-DrawShapeGraph pattern as the other renderer classes.
            /// </summary>
            internal static void DrawChartX(AbstractGraphics g, ShapeShape2007 shape)
            {
                ShapeChartX dr = new ShapeChartX(g, shape.X, shape.Y, shape);
                dr.DrawShapeGraph();
            }
    }
}
