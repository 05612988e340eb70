/// <summary>
/// Holds a scale, which defaults to 1, and an offset, which defaults to 0, with get and set
/// methods.
/// </summary>
internal sealed class LinearTransform : TransformBase2 {
    private double offset;
    private double scale = 1d;
    public LinearTransform() {
    }
    public double Scale() {
        return scale;
    }
    public void SetScale(double value) {
        scale = value;
    }
    public double Offset() {
        return offset;
    }
    public void SetOffset(double value) {
        offset = value;
    }
}
