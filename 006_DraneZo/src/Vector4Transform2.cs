/// <summary>
/// Scales a vector by the product of two weights. Both overloads multiply the first three
/// components by that product and return the product itself as the fourth. For example, l =
/// (1,2,3,2) and r.W = 3 give (6,12,18,6).
/// </summary>
internal sealed class Vector4Transform2 : TransformBase
{
    public override void Transform(float m11, float m12, float m13, float m21, float m22, float m23, float m31, float m32, out float m33, out float m34, out float m35, out float m36)
    {
        float scale = m32 * m21;
        m33 = scale * m11;
        m34 = scale * m12;
        m35 = scale * m13;
        m36 = m21 * m32;
    }

    public override global::System.Numerics.Vector4 Transform(global::System.Numerics.Vector4 l, global::System.Numerics.Vector4 r)
    {
        float w = l.W * r.W;
        return new global::System.Numerics.Vector4(new global::System.Numerics.Vector3(l.X, l.Y, l.Z) * w, w);
    }
}
