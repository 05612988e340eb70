/// <summary>
/// Paints a box element's background and up to four border sides into a drawing group. DrawBorder
/// reads three properties of the element: the corner settings, the border-side entries and an
/// optional shape renderer, which are the keys GetDependencies reports. It first hands a square or
/// rounded background outline to the renderer, then, unless only the background is wanted, adds one
/// stroked path per visible side. Rounded outlines come from the nested CornerPathBuilder, whose
/// BuildPath turns tables of factors into lines and curves scaled to a rectangle and radius. Draw
/// is the instance entry point and supplies the page side that shifts the stroke rectangle.
/// </summary>
internal sealed class BorderPainter : BaseElement2 {
    internal override ConfigNode2 CreateInstance() {
        return new BorderPainter();
    }
    internal static string GetBorderName() {
        return StringTable5.Lookup(-844419806);
    }
    internal override string GetName() {
        return GetBorderName();
    }
    /// <summary>
    /// Lists the property keys DrawBorder reads: corner settings, border sides and shape renderer.
    /// </summary>
    internal override string[] GetDependencies() {
        return new string[]{ValueProvider2.GetKeyName(), BorderSide.GetKeyName(), ShapeRenderer2.SectionName()};
    }
    /// <summary>
    /// Copies each segment of source onto the end of target in order, so the four corner paths can
    /// be joined into one outline.
    /// </summary>
    private static void AppendSegments(PathBuilder7 source, PathBuilder7 target) {
        for (int index = 0; index < source.GetCount(); index++) {
            target.Add(source[index]);
        }
    }
    /// <summary>
    /// Static, so it draws for any element passed in. A rotation of 0 leaves paths untransformed;
    /// flags decide whether the top and bottom sides are stroked, while the left and right sides
    /// ignore it.
    /// </summary>
    internal static void DrawBorder(BaseElement2 element, ValueParser.PageSide side, GroupElement2 group, System.Drawing.PointF location, System.Drawing.SizeF size, float rotation, ResizeFlags flags, bool backgroundOnly) {
        EntryCollection3 sides = element.SelectEntries(string.Format(StringTable5.Lookup(-844423513), (object)BorderSide.GetKeyName()));
        // With no border-side entries nothing is drawn, not even the background.
        if (sides == null) {
            return;
        }
        CornerPathBuilder builder = new CornerPathBuilder();
        // An empty radius means square corners everywhere. It becomes non-empty only for the round
        // corner style with a non-zero scale, since PointF.IsEmpty is true when both coordinates
        // are 0. Example: scale 3 gives a radius of (6, 6).
        System.Drawing.PointF radius = System.Drawing.PointF.Empty;
        ValueProvider2 corner = element.GetProperty(ValueProvider2.GetKeyName()) as ValueProvider2;
        if (corner != null && corner.ReadHandle() == ValueParser.BoxCornerStyle.Round) {
            float diameter = corner.ReadScale() * 2f;
            radius = new System.Drawing.PointF(diameter, diameter);
        }
        System.Drawing.RectangleF bounds = new System.Drawing.RectangleF(location, size);
        ShapeRenderer2 renderer = element.GetProperty(ShapeRenderer2.SectionName()) as ShapeRenderer2;
        if (renderer != null) {
            ColorValue6 fillColor = null;
            PathElement background = new PathElement();
            // Square case: one closed rectangle, with no fill color passed to the renderer.
            if (radius.IsEmpty) {
                PathBuilder7 rectangle = new PathBuilder7();
                background.Add(rectangle);
                rectangle.AddRectangle(bounds);
                rectangle.SetClosed(true);
            } else {
                // Rounded case: the corner paths are joined clockwise from top-left into one
                // outline filled with the winding rule. A fill color is taken from the corner
                // settings only when their color source holds a raw value.
                PathBuilder7 outline = new PathBuilder7();
                AppendSegments(builder.GetTopLeftPath(bounds, radius, radius), outline);
                AppendSegments(builder.GetTopRightPath(bounds, radius, radius), outline);
                AppendSegments(builder.GetBottomRightPath(bounds, radius, radius), outline);
                AppendSegments(builder.GetBottomLeftPath(bounds, radius, radius), outline);
                background.Add(outline);
                background.SetFillMode(System.Drawing.Drawing2D.FillMode.Winding);
                NameProvider6 fillSource = corner.GetProperty(NameProvider6.GetKeyName()) as NameProvider6;
                if (fillSource != null && fillSource.GetRawValue() != null) {
                    fillColor = fillSource.GetColor();
                }
            }
            renderer.Draw(group, location, size, background, fillColor);
            // Rotation is set on the background path after the renderer has received it.
            ApplyRotation(rotation, background);
        }
        // Callers that want only the fill stop here, after the background.
        if (backgroundOnly) {
            return;
        }
        // Widths are indexed top, right, bottom, left, matching how outer is built below. With
        // fewer than four entries the last available side is reused: with two entries, indices 2
        // and 3 both take entry 1's width.
        if (sides.GetCount() > 0) {
            BorderSide current = null;
            float[] widths = new float[4];
            for (int index = 0; index < 4; index++) {
                if (index < sides.GetCount()) {
                    current = sides.GetAt(index) as BorderSide;
                }
                widths[index] = current.GetWidth();
            }
            // The page side moves each edge by half its width: Left pushes the edges outward,
            // Right pulls them inward, and any other side keeps the bounds. Example: Left,
            // bounds.Left 10 and left width 4 give outer.Left 8; Right gives 12.
            float offset = 0f;
            switch (side) {
            case ValueParser.PageSide.Left:
                offset = 0.5f;
                break;
            case ValueParser.PageSide.Right:
                offset = -0.5f;
                break;
            }
            System.Drawing.RectangleF outer = System.Drawing.RectangleF.FromLTRB(bounds.Left - offset * widths[3], bounds.Top - offset * widths[0], bounds.Right + offset * widths[1], bounds.Bottom + offset * widths[2]);
            // Uses the same reuse of the last entry as above, so a missing side copies the
            // previous side's visibility, width, color and style.
            for (int index = 0; index < 4; index++) {
                if (index < sides.GetCount()) {
                    current = sides.GetAt(index) as BorderSide;
                }
                // Hidden, inactive, invisible and zero-width sides produce no path.
                if (current == null || current.GetVisibility() == ValueParser.VisibilityState.Hidden || current.GetVisibility() == ValueParser.VisibilityState.Inactive || current.GetVisibility() == ValueParser.VisibilityState.Invisible) {
                    continue;
                }
                if (current.GetWidth().Equals(0f)) {
                    continue;
                }
                // Falls back to the default color when the side has no color source or the source
                // holds no color.
                ColorValue6 color = ColorValue6.Default;
                NameProvider6 colorSource = current.GetProperty(NameProvider6.GetKeyName()) as NameProvider6;
                if (colorSource != null && colorSource.HasColor()) {
                    color = colorSource.GetColor();
                }
                System.Drawing.PointF start, end;
                PathBuilder7 cornerPath;
                // Each side runs clockwise from one corner to the next. The top is stroked only
                // for flags Both or Top, and the bottom only for Both or Bottom.
                switch (index) {
                case 0:
                    if (flags != ResizeFlags.Both && flags != ResizeFlags.Top) {
                        continue;
                    }
                    start = new System.Drawing.PointF(outer.Left, outer.Top);
                    end = new System.Drawing.PointF(outer.Right, outer.Top);
                    // With rounded corners the side is drawn as the corner path built on outer
                    // instead of a straight line: top uses top-left, right uses top-right, and so
                    // on round the box.
                    cornerPath = radius.IsEmpty ? null : builder.GetTopLeftPath(outer, radius, radius);
                    break;
                case 1:
                    start = new System.Drawing.PointF(outer.Right, outer.Top);
                    end = new System.Drawing.PointF(outer.Right, outer.Bottom);
                    cornerPath = radius.IsEmpty ? null : builder.GetTopRightPath(outer, radius, radius);
                    break;
                case 2:
                    if (flags != ResizeFlags.Both && flags != ResizeFlags.Bottom) {
                        continue;
                    }
                    start = new System.Drawing.PointF(outer.Right, outer.Bottom);
                    end = new System.Drawing.PointF(outer.Left, outer.Bottom);
                    cornerPath = radius.IsEmpty ? null : builder.GetBottomRightPath(outer, radius, radius);
                    break;
                case 3:
                    start = new System.Drawing.PointF(outer.Left, outer.Bottom);
                    end = new System.Drawing.PointF(outer.Left, outer.Top);
                    cornerPath = radius.IsEmpty ? null : builder.GetBottomLeftPath(outer, radius, radius);
                    break;
                default:
                    continue;
                }
                // Style values without a mapping leave the pen's dash style as PenSettings sets
                // it.
                PenSettings pen = new PenSettings(color, current.GetWidth());
                ApplyDashStyle(pen, current.GetStyle());
                PathElement line = new PathElement(pen);
                if (cornerPath == null) {
                    PathBuilder7 straight = new PathBuilder7();
                    line.Add(straight);
                    straight.AddLine(start, end);
                } else {
                    line.Add(cornerPath);
                }
                ApplyRotation(rotation, line);
                // Each drawn side becomes its own path element in the group, added in top, right,
                // bottom, left order.
                group.Add(line);
            }
        }
    }
    /// <summary>
    /// Maps the border style to the matching GDI+ dash style; unlisted styles change nothing.
    /// </summary>
    private static void ApplyDashStyle(PenSettings pen, ValueParser.BorderStyle2 style) {
        switch (style) {
        case ValueParser.BorderStyle2.DashDot:
            pen.SetDashStyle(System.Drawing.Drawing2D.DashStyle.DashDot);
            return;
        case ValueParser.BorderStyle2.DashDotDot:
            pen.SetDashStyle(System.Drawing.Drawing2D.DashStyle.DashDotDot);
            return;
        case ValueParser.BorderStyle2.Dashed:
            pen.SetDashStyle(System.Drawing.Drawing2D.DashStyle.Dash);
            return;
        case ValueParser.BorderStyle2.Dotted:
            pen.SetDashStyle(System.Drawing.Drawing2D.DashStyle.Dot);
            return;
        case ValueParser.BorderStyle2.Solid:
            pen.SetDashStyle(System.Drawing.Drawing2D.DashStyle.Solid);
            return;
        default:
            return;
        }
    }
    /// <summary>
    /// An angle of exactly 0 leaves the path's transform as it is. Any other angle replaces it with
    /// a new matrix rotated by that angle, so an earlier transform on the path is discarded.
    /// </summary>
    private static void ApplyRotation(float angle, PathElement path) {
        if (!angle.Equals(0f)) {
            path.SetTransform(new TransformMatrix2());
            path.GetTransform().Rotate(angle);
        }
    }
    /// <summary>
    /// Reads the page side from one of this painter's items, casting its value to PageSide, and
    /// delegates with this painter as the element.
    /// </summary>
    internal void Draw(GroupElement2 group, System.Drawing.PointF location, System.Drawing.SizeF size, float rotation, ResizeFlags flags, bool backgroundOnly) {
        DrawBorder(this, (ValueParser.PageSide)FindItem(StringTable5.Lookup(-844424059)).GetValue(), group, location, size, rotation, flags, backgroundOnly);
    }
    /// <summary>
    /// Builds corner outlines from static factor tables. The four getters differ only in which
    /// table they pass to BuildPath.
    /// </summary>
    private sealed class CornerPathBuilder {
        private int[] segmentTypes;
        private static double[][] topLeftSegments;
        private static double[][] topRightSegments;
        private static double[][] bottomRightSegments;
        private static double[][] bottomLeftSegments;
        private static double cornerOffset = 0.5 - 0.6666666666666666 * (System.Math.Sqrt(2d) - 1d);
        internal PathBuilder7 GetTopLeftPath(System.Drawing.RectangleF bounds, System.Drawing.PointF firstRadius, System.Drawing.PointF secondRadius) {
            return BuildPath(topLeftSegments, bounds, firstRadius, secondRadius);
        }
        internal PathBuilder7 GetTopRightPath(System.Drawing.RectangleF bounds, System.Drawing.PointF firstRadius, System.Drawing.PointF secondRadius) {
            return BuildPath(topRightSegments, bounds, firstRadius, secondRadius);
        }
        internal PathBuilder7 GetBottomRightPath(System.Drawing.RectangleF bounds, System.Drawing.PointF firstRadius, System.Drawing.PointF secondRadius) {
            return BuildPath(bottomRightSegments, bounds, firstRadius, secondRadius);
        }
        internal PathBuilder7 GetBottomLeftPath(System.Drawing.RectangleF bounds, System.Drawing.PointF firstRadius, System.Drawing.PointF secondRadius) {
            return BuildPath(bottomLeftSegments, bounds, firstRadius, secondRadius);
        }
        /// <summary>
        /// Each table row is one segment. Groups of four factors give a point as x = X + f0*Width +
        /// f1*radiusX and y = Y + f2*Height + f3*radiusY; for example, X 0, Width 100, radiusX 10
        /// and factors 1, -1 give x 90. segmentTypes decides what the points mean: 0 moves the
        /// current point, 1 adds a line to it, and 3 adds a curve through two control points to an
        /// end point. Other types add nothing.
        /// </summary>
        private PathBuilder7 BuildPath(double[][] segments, System.Drawing.RectangleF bounds, System.Drawing.PointF firstRadius, System.Drawing.PointF secondRadius) {
            System.Drawing.PointF current = System.Drawing.PointF.Empty;
            PathBuilder7 path = new PathBuilder7();
            for (int segment = 0; segment < segments.Length; segment++) {
                float[] coordinates = new float[6];
                int count = 0;
                double[] factors = segments[segment];
                // Radii are clamped to the rectangle's size, so a radius of 150 on a width of 100
                // becomes 100. Rows 0 and 1 use firstRadius and later rows secondRadius;
                // DrawBorder passes the same value for both.
                float radiusX = System.Math.Min(bounds.Width, segment <= 1 ? firstRadius.X : secondRadius.X);
                float radiusY = System.Math.Min(bounds.Height, segment <= 1 ? firstRadius.Y : secondRadius.Y);
                for (int offset = 0; offset < factors.Length; offset += 4) {
                    coordinates[count++] = (float)(bounds.X + factors[offset] * bounds.Width + factors[offset + 1] * radiusX);
                    coordinates[count++] = (float)(bounds.Y + factors[offset + 2] * bounds.Height + factors[offset + 3] * radiusY);
                }
                switch (segmentTypes[segment]) {
                case 0:
                    current = new System.Drawing.PointF(coordinates[0], coordinates[1]);
                    break;
                case 1:
                    System.Drawing.PointF next = new System.Drawing.PointF(coordinates[0], coordinates[1]);
                    path.AddLine(current, next);
                    current = next;
                    break;
                case 3:
                    System.Drawing.PointF endPoint = new System.Drawing.PointF(coordinates[4], coordinates[5]);
                    QuadShape curve = new QuadShape(current, new System.Drawing.PointF(coordinates[0], coordinates[1]), new System.Drawing.PointF(coordinates[2], coordinates[3]), endPoint);
                    current = endPoint;
                    path.Add(curve);
                    break;
                }
            }
            return path;
        }
    }
}
