/// <summary>
/// Converts between the program's point, color and rectangle types and their System.Drawing types.
/// Each array method builds a new array of the same length and converts element by element, so the
/// input array is left as it is. WrapBrush picks an adapter class from the runtime type of a
/// System.Drawing brush.
/// </summary>
internal sealed class GdiConversions {
    internal static global::System.Drawing.PointF[] ToPointFArray(PointValue4[] points) {
        global::System.Drawing.PointF[] result = new global::System.Drawing.PointF[points.Length];
        // A null array throws when its Length is read. An empty array gives an empty result.
        for (int i = 0; i < points.Length; i++) {
            result[i] = points[i].ToPointF();
        }

        return result;
    }

    internal static PointValue4[] ToGagArray(global::System.Drawing.PointF[] points) {
        PointValue4[] result = new PointValue4[points.Length];
        for (int i = 0; i < points.Length; i++) {
            result[i] = new PointValue4(points[i]);
        }

        return result;
    }

    internal static global::System.Drawing.Color[] ToColorArray(ColorValue[] colors) {
        global::System.Drawing.Color[] result = new global::System.Drawing.Color[colors.Length];
        for (int i = 0; i < result.Length; i++) {
            result[i] = colors[i].ToColor();
        }

        return result;
    }

    internal static ColorValue[] ToWrapperArray(global::System.Drawing.Color[] colors) {
        ColorValue[] result = new ColorValue[colors.Length];
        for (int i = 0; i < result.Length; i++) {
            result[i] = new ColorValue(colors[i]);
        }

        return result;
    }

    internal static global::System.Drawing.RectangleF[] ToRectangleFArray(FloatRect[] rectangles) {
        global::System.Drawing.RectangleF[] result = new global::System.Drawing.RectangleF[rectangles.Length];
        for (int i = 0; i < rectangles.Length; i++) {
            result[i] = rectangles[i].ToRectangleF();
        }

        return result;
    }

    internal static BrushBase2 WrapBrush(global::System.Drawing.Brush brush) {
        // The type checks run in this order, and the first one that matches picks the adapter.
        if (brush is global::System.Drawing.SolidBrush) {
            return new BrushPaint((global::System.Drawing.SolidBrush)brush);
        }

        if (brush is global::System.Drawing.TextureBrush) {
            return new TextureBrushWrapper((global::System.Drawing.TextureBrush)brush);
        }

        if (brush is global::System.Drawing.Drawing2D.HatchBrush) {
            return new HatchBrushAdapter2((global::System.Drawing.Drawing2D.HatchBrush)brush);
        }

        if (brush is global::System.Drawing.Drawing2D.PathGradientBrush) {
            return new PathGradientWrapper((global::System.Drawing.Drawing2D.PathGradientBrush)brush);
        }

        if (brush is global::System.Drawing.Drawing2D.LinearGradientBrush) {
            return new GradientBrushAdapter((global::System.Drawing.Drawing2D.LinearGradientBrush)brush);
        }

        if (brush is WrappedBrush2) {
            return new BrushWrapper(WrapBrush((WrappedBrush2)brush));
        }

        // A brush type not listed above gives null, so callers must check for it.
        return null;
    }
}
