/*
 * Scales x, y and z by w and leaves w unchanged, e.g. (1, 2, 3, 0.5) becomes (0.5, 1, 1.5, 0.5).
 */
using System.Numerics;

internal sealed class Vector4Transformer : TransformBase
{
    /// <summary>
    /// The four matrix arguments are ignored.
    /// </summary>
    public override void Transform(float x, float y, float z, float w, float matrixM11, float matrixM12, float matrixM13, float matrixM14, out float outx_, out float outy, out float outz, out float outw)
    {
        outx_ = x * w;
        outy = y * w;
        outz = z * w;
        outw = w;
    }
    /// <summary>
    /// Only h1 is used; h2 is ignored.
    /// </summary>
    public override Vector4 Transform(Vector4 h1, Vector4 h2)
    {
        var outw = h1.W;
        return new Vector4
        {
            X = h1.X * outw,
            Y = h1.Y * outw,
            Z = h1.Z * outw,
            W = outw
        };
    }
}
