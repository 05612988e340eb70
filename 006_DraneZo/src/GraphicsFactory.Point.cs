internal sealed partial class GraphicsFactory {
    /// <summary>
    /// There is no validation, so NaN, infinities and negatives pass through.
    /// </summary>
    public System.Drawing.PointF CreatePoint(float a, float b) {
        return new System.Drawing.PointF(a, b);
    }
}
