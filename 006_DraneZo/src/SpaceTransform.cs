/// <summary>
/// Maps single values, points and rectangles between two coordinate spaces by passing each
/// coordinate separately through Easing and casting the result back to float. Forward calls pair
/// Easing.Of with EasingKind.Direct, and Inverse calls pair Easing.InverseOf with
/// EasingKind.Inverse.
/// </summary>
internal static class SpaceTransform {
    public static float Forward(float a) {
        return (float) Easing.Of(a).Apply(EasingKind.Direct);
    }
    
    public static float Inverse(float a) {
        return (float) Easing.InverseOf(a).Apply(EasingKind.Inverse);
    }
    
    public static System.Drawing.RectangleF Forward(System.Drawing.RectangleF a) {
        // The four edges are mapped rather than the size, so the new width and height come from
        // the mapped right minus left and bottom minus top.
        return System.Drawing.RectangleF.FromLTRB(
            (float) Easing.Of(a.Left).Apply(EasingKind.Direct),
            (float) Easing.Of(a.Top).Apply(EasingKind.Direct),
            (float) Easing.Of(a.Right).Apply(EasingKind.Direct),
            (float) Easing.Of(a.Bottom).Apply(EasingKind.Direct)
        );
    }
    
    public static System.Drawing.PointF Forward(System.Drawing.PointF a) {
        // X and Y go through the same rule as Forward(float).
        return new System.Drawing.PointF(
            (float) Easing.Of(a.X).Apply(EasingKind.Direct),
            (float) Easing.Of(a.Y).Apply(EasingKind.Direct)
        );
    }
    
    public static System.Drawing.RectangleF Inverse(System.Drawing.RectangleF a) {
        return System.Drawing.RectangleF.FromLTRB(
            (float) Easing.InverseOf(a.Left).Apply(EasingKind.Inverse),
            (float) Easing.InverseOf(a.Top).Apply(EasingKind.Inverse),
            (float) Easing.InverseOf(a.Right).Apply(EasingKind.Inverse),
            (float) Easing.InverseOf(a.Bottom).Apply(EasingKind.Inverse)
        );
    }
}
