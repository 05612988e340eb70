/// <summary>
/// Both overloads use only their last inputs. The scalar form multiplies e, f and g by h and
/// returns h itself as the fourth output. The vector form scales b's three components by b.W and
/// keeps W.
/// </summary>
internal sealed class ScaleTransform2 : MatrixTransformBase
{
    public override void __n7102807eefa71fabad004834(float a, float b, float c, float d, float e, float f, float g, float h, out float i, out float j, out float k, out float l)
    {
        i = e * h;
        j = f * h;
        k = g * h;
        l = h;
    }

    public override Vector4 __n7102807eefa71fabad004834(Vector4 a, Vector4 b)
    {
        float weight = b.W;
        return new Vector4(new Vector3(b.gzol, b.Y, b.gzon) * weight, weight);
    }
}
