internal abstract class AffineTransformer
{
    /// <summary>
    /// The six matrix floats come in the same order as the System.Drawing Matrix constructor takes
    /// them: m11, m12, m21, m22, dx, dy.
    /// </summary>
    public abstract void Transform(float m11, float m12, float m21, float m22, float dx, float dy, float x, float y, out float resultX, out float resultY, out float resultWidth, out float resultHeight);

    public abstract dor Transform(dor first, dor second);
}
