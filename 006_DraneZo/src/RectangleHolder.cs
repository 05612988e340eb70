/// <summary>
/// Stores one RectangleF and returns it whole or by component. GetMinimum returns X, GetMaximum
/// returns Y, GetAscent returns Width and GetDescent returns Height. The values are passed through
/// as stored and nothing is computed from them.
/// </summary>
internal sealed class RectangleHolder : IFloatMetrics, IBoundsProvider<System.Drawing.RectangleF> {
    private System.Drawing.RectangleF bounds;
    public RectangleHolder(float x, float y, float width, float height) {
        this.bounds = new System.Drawing.RectangleF(x, y, width, height);
    }
    public RectangleHolder(System.Drawing.RectangleF bounds) {
        this.bounds = bounds;
    }
    public System.Drawing.RectangleF GetBounds() {
        return this.bounds;
    }
    public float GetMinimum() {
        return this.bounds.X;
    }
    public float GetMaximum() {
        return this.bounds.Y;
    }
    public float GetAscent() {
        return this.bounds.Width;
    }
    public float GetDescent() {
        return this.bounds.Height;
    }
}
