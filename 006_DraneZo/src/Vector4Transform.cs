/*
 * Scales x, y and z by w and keeps w, and ignores the source values. For example, (1, 2, 3, 0.5)
 * becomes (0.5, 1, 1.5, 0.5).
 */
using System.Numerics;

internal sealed class Vector4Transform : TransformBase
{
    /// <inheritdoc />
    public override void Transform(float sourceX, float sourceY, float sourceZ, float sourceW, float x, float y, float z, float w, out float resultX, out float resultY, out float resultZ, out float resultW)
    {
        resultX = x * w;
        resultY = y * w;
        resultZ = z * w;
        resultW = w;
    }

    /// <inheritdoc />
    public override Vector4 Transform(Vector4 source, Vector4 value)
    {
        float w = value.W;
        // Gives the same result as the scalar overload, computed with one Vector3 multiply.
        return new Vector4(new Vector3(value.X, value.Y, value.Z) * w, w);
    }
}
