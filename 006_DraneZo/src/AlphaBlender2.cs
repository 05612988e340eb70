/// <summary>
/// Combines two colors by the Porter-Duff XOR rule: each color keeps only the share not covered by
/// the other's alpha. The result color is premultiplied by that share and is not divided by the
/// result alpha.
/// </summary>
internal sealed class AlphaBlender2 : MatrixTransformBase
{
    public override void __n7102807eefa71fabad004834(float a, float b, float c, float d, float e, float f, float g, float h, out float i, out float j, out float k, out float l)
    {
        i = d * a * (1f - h) + h * e * (1f - d);
        j = d * b * (1f - h) + h * f * (1f - d);
        k = d * c * (1f - h) + h * g * (1f - d);
        // When both alphas are 1, every output is 0. When only the first alpha is 1 (d=1, h=0),
        // the output is the first color with alpha 1.
        l = d * (1f - h) + h * (1f - d);
    }

    public override Vector4 __n7102807eefa71fabad004834(Vector4 a, Vector4 b)
    {
        float num = a.W;
        float num2 = b.W;
        Vector3 color = new Vector3(a.X, a.Y, a.Z);
        return new Vector4(color * (num * (1f - num2)) + new Vector3(b.X, b.Y, b.Z) * (num2 * (1f - num)), num * (1f - num2) + num2 * (1f - num));
    }
}
