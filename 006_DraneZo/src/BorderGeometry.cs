/*
 * Static helpers that test whether a border's four sides share one colour or width, and that write
 * path operators through GraphicsWriter. The Try methods succeed only when the palette has a
 * border, all four sides match, and the shared colour has non-zero alpha or the shared width is
 * positive. DrawRoundedRectangle clamps every corner radius, writes a single rectangle operator
 * when all are zero, and otherwise builds an outline of lines joined by corners from AppendCorner
 * and CurveTo.
 */
using System;
using System.Drawing;

internal static class BorderGeometry {
    public static PointF[] GetPathPoints(IGraphicsContext2 shape, IDrawingContext3 context) {
        return shape.GetPoints(context);
    }

    internal static bool TryGetUniformColor(IColorPalette palette, out Color color) {
        color = Color.Empty;
        if (palette == null || !palette.HasBorder()) {
            return false;
        }
        if (HasUniformColor(palette)) {
            color = palette.GetLeftColor();
            return color.A != 0;
        }
        return false;
    }

    internal static bool TryGetUniformWidth(IColorPalette palette, out float width) {
        width = 0f;
        if (palette == null || !palette.HasBorder()) {
            return false;
        }
        if (HasUniformWidth(palette)) {
            width = palette.GetLeftWidth();
            return width > 0f;
        }
        return false;
    }

    internal static bool HasUniformColor(IColorPalette palette) {
        // Colours are compared as ARGB integers, so a named colour and an unnamed one with the
        // same components still match.
        int leftColor = palette.GetLeftColor().ToArgb();
        if (leftColor != palette.GetTopColor().ToArgb()) {
            return false;
        }
        if (palette.GetLeftColor().ToArgb() != palette.GetRightColor().ToArgb()) {
            return false;
        }
        return palette.GetLeftColor().ToArgb() == palette.GetBottomColor().ToArgb();
    }

    internal static bool HasUniformWidth(IColorPalette palette) {
        // Widths match within 0.01 through NearlyEqual: 1.0 and 1.005 match, 1.0 and 1.02 do not.
        if (!NearlyEqual(palette.GetLeftWidth(), palette.GetTopWidth())) {
            return false;
        }
        if (!NearlyEqual(palette.GetLeftWidth(), palette.GetRightWidth())) {
            return false;
        }
        return NearlyEqual(palette.GetLeftWidth(), palette.GetBottomWidth());
    }

    /// <summary>
    /// Every side moves in by inset, and width and height stop at 0: a 10 x 4 rectangle inset by 3
    /// becomes 4 x 0, not 4 x -2.
    /// </summary>
    internal static RectangleF InsetRectangle(RectangleF rectangle, float inset) {
        return new RectangleF(rectangle.X + inset, rectangle.Y + inset, Math.Max(0f, rectangle.Width - inset * 2f), Math.Max(0f, rectangle.Height - inset * 2f));
    }

    internal static void SetStrokeColor(GraphicsWriter writer, Color color) {
        writer.WriteOperator(StringTable5.Lookup(-845084480), GraphicsWriter.FormatColor(color));
    }

    internal static void SetLineWidth(GraphicsWriter writer, float width) {
        writer.WriteOperator(StringTable5.Lookup(-845084462), GraphicsWriter.FormatNumber(width));
    }

    internal static void SetDashPattern(GraphicsWriter writer, IStopColor style, float width) {
        // A dash of three line widths and a gap of two, each at least 1: width 0.2 gives 1 and 1,
        // width 2 gives 6 and 4. Any other style writes the operator with no operands.
        if (style == IStopColor.Dashed) {
            float dash = Math.Max(1f, width * 3f);
            float gap = Math.Max(1f, width * 2f);
            writer.WriteOperator(StringTable5.Lookup(-845084443), GraphicsWriter.FormatNumber(dash), GraphicsWriter.FormatNumber(gap));
            return;
        }
        writer.WriteOperator(StringTable5.Lookup(-845084432));
    }

    internal static void DrawRoundedRectangle(GraphicsWriter writer, RectangleF rectangle, float bottomLeftX, float bottomLeftY, float bottomRightX, float bottomRightY, float topRightX, float topRightY, float topLeftX, float topLeftY) {
        // Each radius is capped at half its side, so a 40-wide rectangle allows horizontal radii
        // up to 20, and the curves of two adjacent corners can at most meet.
        bottomLeftX = ClampRadius(bottomLeftX, rectangle.Width);
        bottomLeftY = ClampRadius(bottomLeftY, rectangle.Height);
        bottomRightX = ClampRadius(bottomRightX, rectangle.Width);
        bottomRightY = ClampRadius(bottomRightY, rectangle.Height);
        topRightX = ClampRadius(topRightX, rectangle.Width);
        topRightY = ClampRadius(topRightY, rectangle.Height);
        topLeftX = ClampRadius(topLeftX, rectangle.Width);
        topLeftY = ClampRadius(topLeftY, rectangle.Height);
        // The plain rectangle operator is used only when all eight clamped radii are zero; any
        // non-zero radius takes the full path.
        if (bottomLeftX == 0f) {
            if (bottomLeftY == 0f && bottomRightX == 0f && bottomRightY == 0f && topRightX == 0f && topRightY == 0f && topLeftX == 0f && topLeftY == 0f) {
                writer.WriteOperator(StringTable5.Lookup(-845084542), GraphicsWriter.FormatNumber(rectangle.X), GraphicsWriter.FormatNumber(rectangle.Y), GraphicsWriter.FormatNumber(rectangle.Width), GraphicsWriter.FormatNumber(rectangle.Height));
                return;
            }
        }
        float x = rectangle.X;
        float y = rectangle.Y;
        float width = rectangle.Width;
        float height = rectangle.Height;
        // Each straight segment stops where the next corner's curve begins. A corner with a zero
        // radius in either direction gets no curve; a line to the corner point keeps it sharp.
        writer.WriteOperator(StringTable5.Lookup(-845084520), GraphicsWriter.FormatNumber(x + topLeftX), GraphicsWriter.FormatNumber(y));
        writer.WriteOperator(StringTable5.Lookup(-845084489), GraphicsWriter.FormatNumber(x + width - topRightX), GraphicsWriter.FormatNumber(y));
        // Each corner starts where the previous line ended; its index 0 to 3 tells AppendCorner in
        // which direction both radii run from that point.
        AppendCorner(writer, x + width - topRightX, y, topRightX, topRightY, 0, 0.5522848f);
        writer.WriteOperator(StringTable5.Lookup(-845084489), GraphicsWriter.FormatNumber(x + width), GraphicsWriter.FormatNumber(y + height - bottomRightY));
        AppendCorner(writer, x + width, y + height - bottomRightY, bottomRightX, bottomRightY, 1, 0.5522848f);
        writer.WriteOperator(StringTable5.Lookup(-845084489), GraphicsWriter.FormatNumber(x + bottomLeftX), GraphicsWriter.FormatNumber(y + height));
        AppendCorner(writer, x + bottomLeftX, y + height, bottomLeftX, bottomLeftY, 2, 0.5522848f);
        writer.WriteOperator(StringTable5.Lookup(-845084489), GraphicsWriter.FormatNumber(x), GraphicsWriter.FormatNumber(y + topLeftY));
        AppendCorner(writer, x, y + topLeftY, topLeftX, topLeftY, 3, 0.5522848f);
        writer.WriteOperator(StringTable5.Lookup(-845084346));
    }

    private static void AppendCorner(GraphicsWriter writer, float x, float y, float radiusX, float radiusY, int corner, float kappa) {
        // When both radii are zero nothing is written, as the previous line already ends at the
        // corner. Example: corner 0 at (50, 0) with radiusX 5 and radiusY 0 adds a line to (55,
        // 0).
        if (radiusX <= 0f || radiusY <= 0f) {
            if (radiusX > 0f || radiusY > 0f) {
                float cornerX = corner == 0 ? x + radiusX : (corner == 2 ? x - radiusX : x);
                float cornerY = corner == 1 ? y + radiusY : (corner == 3 ? y - radiusY : y);
                writer.WriteOperator(StringTable5.Lookup(-845084489), GraphicsWriter.FormatNumber(cornerX), GraphicsWriter.FormatNumber(cornerY));
            }
            return;
        }
        // Control points lie kappa times each radius along the start and end tangents. Corner 0
        // from (x, y) with both radii 10 ends at (x + 10, y + 10) with controls at (x + 5.52, y)
        // and (x + 10, y + 4.48). An index outside 0 to 3 writes nothing.
        switch (corner) {
        default:
            return;
        case 0:
            CurveTo(writer, x + radiusX * kappa, y, x + radiusX, y + radiusY - radiusY * kappa, x + radiusX, y + radiusY);
            return;
        case 1:
            CurveTo(writer, x, y + radiusY * kappa, x - radiusX + radiusX * kappa, y + radiusY, x - radiusX, y + radiusY);
            return;
        case 2:
            CurveTo(writer, x - radiusX * kappa, y, x - radiusX, y - radiusY + radiusY * kappa, x - radiusX, y - radiusY);
            return;
        case 3:
            CurveTo(writer, x, y - radiusY * kappa, x + radiusX - radiusX * kappa, y - radiusY, x + radiusX, y - radiusY);
            return;
        }
    }

    private static void CurveTo(GraphicsWriter writer, float x1, float y1, float x2, float y2, float x3, float y3) {
        writer.WriteOperator(StringTable5.Lookup(-845084339), GraphicsWriter.FormatNumber(x1), GraphicsWriter.FormatNumber(y1), GraphicsWriter.FormatNumber(x2), GraphicsWriter.FormatNumber(y2), GraphicsWriter.FormatNumber(x3), GraphicsWriter.FormatNumber(y3));
    }

    private static float ClampRadius(float radius, float size) {
        // Negative radii become 0 before the half-size cap.
        if (radius < 0f) {
            return 0f;
        }
        return Math.Min(radius, size / 2f);
    }

    private static bool NearlyEqual(float first, float second) {
        return Math.Abs(first - second) < 0.01f;
    }
}
