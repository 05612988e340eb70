internal sealed partial class GraphicsFactory {
    /// <summary>
    /// Negative or zero sizes are not rejected here.
    /// </summary>
    public System.Drawing.SizeF CreateSize(float a, float b) {
        return new System.Drawing.SizeF(a, b);
    }
}
