/// <summary>
/// Both overloads blend a source colour over a destination and scale the result by destination
/// alpha. Each channel is dstA × (srcA × src + (1 − srcA) × dst), and alpha reduces to dstA. The
/// vector form takes v1 as the source and W as alpha. With srcA 0.5, dstA 1, srcR 1 and dstR 0, r
/// is 0.5 and a is 1.
/// </summary>
internal sealed class ColorBlender2 : TransformBase
{
    public override void Transform(float srcR, float srcG, float srcB, float srcA, float dstR, float dstG, float dstB, float dstA, out float r, out float g, out float b, out float a)
    {
        r = (srcA * srcR * dstA) + (dstA * dstR * (1 - srcA));
        g = (srcA * srcG * dstA) + (dstA * dstG * (1 - srcA));
        b = (srcA * srcB * dstA) + (dstA * dstB * (1 - srcA));
        a = (srcA * dstA) + (dstA * (1 - srcA));
    }

    public override System.Numerics.Vector4 Transform(System.Numerics.Vector4 v1, System.Numerics.Vector4 v2)
    {
        var a1 = v1.W;
        var a2 = v2.W;
        var c1 = new System.Numerics.Vector3(v1.X, v1.Y, v1.Z);
        var c2 = new System.Numerics.Vector3(v2.X, v2.Y, v2.Z);
        return new System.Numerics.Vector4(c1 * (a1 * a2) + c2 * ((1 - a1) * a2), a1 * a2 + a2 * (1 - a1));
    }
}
