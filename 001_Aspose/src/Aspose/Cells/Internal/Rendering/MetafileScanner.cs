/*
 * Measures the extent of metafile drawing records instead of drawing them. Each record callback
 * reduces its shape to a few representative points and passes them to the shared MetafileBounds,
 * with a margin of half the DC pen width so thick strokes widen the extent. Rectangles, ellipses,
 * round rectangles and images register two opposite corners. Arcs, chords and pies register their
 * end points plus the ellipse edge midpoints that lie between them. Text registers the four
 * transformed corners of its measured box. Clipping records register nothing, and the result is
 * read through Bounds.
 */
namespace Aspose.Cells.Internal.Rendering
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// Scan the GDI commands, find the bounds.
    /// </summary>
    internal class MetafileScanner : MetafileRecordHandler
    {
        private readonly MetafileBounds mBounds;

        internal MetafileScanner(MetafileContext context)
            : base(context)
        {
            // The bounds are built from the same context the base handler receives.
            mBounds = new MetafileBounds(context);
        }

        internal override void TextOut(PointF origin, string text)
        {
            RegisterText(origin, text);
        }

        internal override void ExtTextOut(PointF origin, string text)
        {
            RegisterText(origin, text);
        }

        internal override void SetPixel(PointF position, Color color)
        {
            mBounds.RegisterPoint(position, GetScopeByPenWidth());
        }

        internal override void LineTo(PointF endPoint)
        {
            float scope = GetScopeByPenWidth();
            // The segment runs from the current position to the end point, and both ends get the
            // pen margin.
            mBounds.RegisterPointArray(new[] { CurrentPosition, endPoint }, scope);
        }

        internal override void Rectangle(RectangleF bounds)
        {
            RegisterRectangle(bounds);
        }

        internal override void FillRectangle(RectangleF bounds)
        {
            RegisterRectangle(bounds);
        }

        internal override void Polyline(PointF[] points)
        {
            mBounds.RegisterPointArray(points, GetScopeByPenWidth());
        }

        internal override void PolyBezier(PointF[] points)
        {
            // Bezier control points are registered as given; a Bezier stays within the hull of its
            // control points, so this can only overstate the extent.
            mBounds.RegisterPointArray(points, GetScopeByPenWidth());
        }

        internal override void PolyPolyline(PointF[][] points)
        {
            mBounds.RegisterPointArray2(points, GetScopeByPenWidth());
        }

        internal override void Polygon(PointF[] points)
        {
            mBounds.RegisterPointArray(points, GetScopeByPenWidth());
        }

        internal override void PolyPolygon(PointF[][] points)
        {
            mBounds.RegisterPointArray2(points, GetScopeByPenWidth());
        }

        internal override void Arc(RectangleF bounds, PointF start, PointF end)
        {
            RegisterArc(bounds, start, end);
        }

        internal override void Ellipse(RectangleF bounds)
        {
            // An ellipse lies inside its bounding rectangle, so the rectangle's corners stand in
            // for it; RoundRect below does the same.
            RegisterRectangle(bounds);
        }

        internal override void Pie(RectangleF bounds, PointF start, PointF end)
        {
            // Pies and chords are measured with the same rule as arcs; a pie also reaches the center.
            RegisterArc(bounds, start, end);
            mBounds.RegisterPoint(new PointF(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2), GetScopeByPenWidth());
        }

        internal override void Chord(RectangleF bounds, PointF start, PointF end)
        {
            RegisterArc(bounds, start, end);
        }

        internal override void RoundRect(RectangleF bounds, SizeF ellipse)
        {
            RegisterRectangle(bounds);
        }

        internal override void StretchBlt(RectangleF srcBounds, RectangleF dstBounds, byte[] imageBytes)
        {
            // An image counts by its destination rectangle; the source rectangle and the pixels
            // play no part.
            RegisterRectangle(dstBounds);
        }

        /// <summary>
        /// Clipping registers nothing, so the bounds include drawing that a clip would hide.
        /// </summary>
        internal override void IntersectClipRect(RectangleF clipRect)
        {
        }

        /// <summary>
        /// The box is the measured string size widened by CharacterExtra per character, so a width
        /// of 40 with 5 characters and extra 2 gives 50. GetGlyphsTransform may adjust origin by
        /// reference, so the box is moved to the returned origin before its corners are mapped.
        /// Mapping all four corners through the glyph matrix covers rotated text. The corners are
        /// registered with zero margin.
        /// </summary>
        private void RegisterText(PointF origin, string text)
        {
            RectangleF textBounds = new RectangleF(origin, GlyphsFont.MeasureString(text, DC.GlyphFont));
            textBounds.Width += DC.CharacterExtra * text.Length;
            Matrix matrix = DC.GetGlyphsTransform(ref origin, textBounds.Size, DC.GlyphFont);
            textBounds.Location = origin;

            PointF[] points =
                {
                    new PointF(textBounds.X, textBounds.Y), 
                    new PointF(textBounds.X + textBounds.Width, textBounds.Y), 
                    new PointF(textBounds.X, textBounds.Y + textBounds.Height),
                    new PointF(textBounds.X + textBounds.Width, textBounds.Y + textBounds.Height), 
                };
            matrix.TransformPoints(points);
            mBounds.RegisterPointArrayNoTransform(points, 0);
        }

        private void RegisterRectangle(RectangleF bounds)
        {
            // Two opposite corners, each with the pen margin, bound an axis-aligned box.
            float scope = GetScopeByPenWidth();
            mBounds.RegisterPointArray(
                new[] { new PointF(bounds.X, bounds.Y), new PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height) },
                scope);
        }

        // For an arc whose quadrant is not contained, the arc is slightly larger.
        private void RegisterArc(RectangleF bounds, PointF start, PointF end)
        {
            // The end points are registered first in absolute coordinates; only afterwards are the
            // local copies shifted relative to the ellipse center for classification.
            float scope = GetScopeByPenWidth();
            PointF[] points = { start, end };
            mBounds.RegisterPointArray(points, scope);

            PointF pointUpperLeft = new PointF(bounds.X, bounds.Y);
            PointF pointDownRight = new PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height);
            PointF center = new PointF((pointUpperLeft.X + pointDownRight.X) / 2, (pointUpperLeft.Y + pointDownRight.Y) / 2);

            start.X -= center.X;
            start.Y -= center.Y;

            end.X -= center.X;
            end.Y -= center.Y;

            // The switch adds each edge midpoint of the bounding rectangle (right, bottom, left or
            // top middle) that lies between the start quarter and the end quarter. For example, a
            // start in quarter 1 and an end in quarter 3 adds the left and top midpoints.
            int startQuarter = GetQuarter(start);
            int endQuarter = GetQuarter(end);

            switch (startQuarter)
            {
                case 1:
                    switch (endQuarter)
                    {
                        case 1:
                            // When both ends share a quarter and the end lies on one side of the
                            // start (the test differs per quarter), nothing more is added.
                            // Otherwise the arc is taken to wrap around, and all four midpoints
                            // are added.
                            if (end.X < start.X && end.Y < start.Y)
                            {
                                break;
                            }

                            mBounds.RegisterPoint(new PointF(pointDownRight.X, center.Y), scope);
                            mBounds.RegisterPoint(new PointF(center.X, pointDownRight.Y), scope);
                            mBounds.RegisterPoint(new PointF(pointUpperLeft.X, center.Y), scope);
                            mBounds.RegisterPoint(new PointF(center.X, pointUpperLeft.Y), scope);

                            break;

                        case 4:
                            mBounds.RegisterPoint(new PointF(center.X, pointDownRight.Y), scope);
                            mBounds.RegisterPoint(new PointF(pointUpperLeft.X, center.Y), scope);
                            mBounds.RegisterPoint(new PointF(center.X, pointUpperLeft.Y), scope);
                            break;

                        case 3:
                            mBounds.RegisterPoint(new PointF(pointUpperLeft.X, center.Y), scope);
                            mBounds.RegisterPoint(new PointF(center.X, pointUpperLeft.Y), scope);
                            break;

                        case 2:
                            mBounds.RegisterPoint(new PointF(center.X, pointUpperLeft.Y), scope);
                            break;

                        default:
                            throw new System.InvalidOperationException("Unknown quarter.");
                    }

                    break;

                case 2:
                    switch (endQuarter)
                    {
                        case 2:
                            if (end.X < start.X && end.Y > start.Y)
                            {
                                break;
                            }

                            mBounds.RegisterPoint(new PointF(center.X, pointUpperLeft.Y), scope);
                            mBounds.RegisterPoint(new PointF(pointDownRight.X, center.Y), scope);
                            mBounds.RegisterPoint(new PointF(center.X, pointDownRight.Y), scope);
                            mBounds.RegisterPoint(new PointF(pointUpperLeft.X, center.Y), scope);
                            break;

                        case 1:
                            mBounds.RegisterPoint(new PointF(pointDownRight.X, center.Y), scope);
                            mBounds.RegisterPoint(new PointF(center.X, pointDownRight.Y), scope);
                            mBounds.RegisterPoint(new PointF(pointUpperLeft.X, center.Y), scope);
                            break;

                        case 4:
                            mBounds.RegisterPoint(new PointF(center.X, pointDownRight.Y), scope);
                            mBounds.RegisterPoint(new PointF(pointUpperLeft.X, center.Y), scope);
                            break;

                        case 3:
                            mBounds.RegisterPoint(new PointF(pointUpperLeft.X, center.Y), scope);
                            break;

                        default:
                            throw new System.InvalidOperationException("Unknown quarter.");
                    }

                    break;

                case 3:
                    switch (endQuarter)
                    {
                        case 3:
                            if (end.X > start.X && end.Y > start.Y)
                            {
                                break;
                            }

                            mBounds.RegisterPoint(new PointF(pointUpperLeft.X, center.Y), scope);
                            mBounds.RegisterPoint(new PointF(center.X, pointUpperLeft.Y), scope);
                            mBounds.RegisterPoint(new PointF(pointDownRight.X, center.Y), scope);
                            mBounds.RegisterPoint(new PointF(center.X, pointDownRight.Y), scope);
                            break;

                        case 2:
                            mBounds.RegisterPoint(new PointF(center.X, pointUpperLeft.Y), scope);
                            mBounds.RegisterPoint(new PointF(pointDownRight.X, center.Y), scope);
                            mBounds.RegisterPoint(new PointF(center.X, pointDownRight.Y), scope);
                            break;

                        case 1:
                            mBounds.RegisterPoint(new PointF(pointDownRight.X, center.Y), scope);
                            mBounds.RegisterPoint(new PointF(center.X, pointDownRight.Y), scope);
                            break;

                        case 4:
                            mBounds.RegisterPoint(new PointF(center.X, pointDownRight.Y), scope);
                            break;

                        default:
                            throw new System.InvalidOperationException("Unknown quarter.");
                    }

                    break;

                case 4:
                    switch (endQuarter)
                    {
                        case 4:
                            if (end.X > start.X && end.Y < start.Y)
                            {
                                break;
                            }

                            mBounds.RegisterPoint(new PointF(center.X, pointDownRight.Y), scope);
                            mBounds.RegisterPoint(new PointF(pointUpperLeft.X, center.Y), scope);
                            mBounds.RegisterPoint(new PointF(center.X, pointUpperLeft.Y), scope);
                            mBounds.RegisterPoint(new PointF(pointDownRight.X, center.Y), scope);
                            break;

                        case 3:
                            mBounds.RegisterPoint(new PointF(pointUpperLeft.X, center.Y), scope);
                            mBounds.RegisterPoint(new PointF(center.X, pointUpperLeft.Y), scope);
                            mBounds.RegisterPoint(new PointF(pointDownRight.X, center.Y), scope);
                            break;

                        case 2:
                            mBounds.RegisterPoint(new PointF(center.X, pointUpperLeft.Y), scope);
                            mBounds.RegisterPoint(new PointF(pointDownRight.X, center.Y), scope);
                            break;

                        case 1:
                            mBounds.RegisterPoint(new PointF(pointDownRight.X, center.Y), scope);
                            break;

                        default:
                            throw new System.InvalidOperationException("Unknown quarter.");
                    }

                    break;

                default:
                    throw new System.InvalidOperationException("Unknown quarter.");
            }
        }

        /// <summary>
        /// Classifies a point relative to the center so that every axis point belongs to exactly
        /// one quarter. (3,0) gives 1, (0,2) gives 2 and (-1,0) gives 3, while (0,-2) and the
        /// center (0,0) both fall through to 4.
        /// </summary>
        private static int GetQuarter(PointF point)
        {
            if (point.X > 0 && point.Y >= 0)
                return 1;
            if (point.X <= 0 && point.Y > 0)
                return 2;
            if (point.X < 0 && point.Y <= 0)
                return 3;
            return 4;
        }

        /// <summary>
        /// Get the scope value to expand bounds by pen width.
        /// </summary>
        /// <returns>The expanding size of a bound.</returns>
        private float GetScopeByPenWidth()
        {
            // A stroke reaches half its width beyond the outline, so a pen width of 4 expands the
            // bounds by 2, and no pen expands them by 0.
            return DC.Pen != null ? DC.Pen.Width / 2f : 0;
        }

        internal MetafileBounds Bounds
        {
            get
            {
                // Read after the scan to obtain the extent collected from all registered records.
                return mBounds;
            }
        }
    }
}
