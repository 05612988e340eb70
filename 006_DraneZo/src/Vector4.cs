/*
 * Holds four float components and provides component-wise arithmetic, minimum, maximum and
 * clamping. Each operation returns a new value and leaves its operands unchanged, and Zero and One
 * build fresh vectors whose components are all equal.
 */
using System;
struct Vector4
{
    /// <summary>
    /// The fields are public and mutable, so a copy can be changed without affecting the original.
    /// </summary>
    public float X, Y, Z, W;
    public Vector4(float x, float y, float z, float w)
    {
        X = x;
        Y = y;
        Z = z;
        W = w;
    }
    public Vector4(float value)
    {
        X = value;
        Y = value;
        Z = value;
        W = value;
    }
    public Vector4(Vector3 xyz, float w)
    {
        X = xyz.X;
        Y = xyz.Y;
        Z = xyz.Z;
        W = w;
    }
    internal static Vector4 Zero()
    {
        return new Vector4(0);
    }
    internal static Vector4 One()
    {
        return new Vector4(1);
    }
    /// <summary>
    /// Multiplies component by component rather than taking a dot product: (1,2,3,4) * (2,2,2,2)
    /// gives (2,4,6,8).
    /// </summary>
    public static Vector4 operator *(Vector4 left, Vector4 right)
    {
        return new Vector4(
            left.X * right.X,
            left.Y * right.Y,
            left.Z * right.Z,
            left.W * right.W);
    }
    public static Vector4 operator *(Vector4 left, float right)
    {
        return new Vector4(
            left.X * right,
            left.Y * right,
            left.Z * right,
            left.W * right);
    }
    /// <summary>
    /// Float division never throws. A zero divisor component gives infinity, or NaN for 0/0.
    /// </summary>
    public static Vector4 operator /(Vector4 left, Vector4 right)
    {
        return new Vector4(
            left.X / right.X,
            left.Y / right.Y,
            left.Z / right.Z,
            left.W / right.W);
    }
    public static Vector4 operator /(Vector4 left, float right)
    {
        return new Vector4(
            left.X / right,
            left.Y / right,
            left.Z / right,
            left.W / right);
    }
    public static Vector4 operator +(Vector4 left, Vector4 right)
    {
        return new Vector4(
            left.X + right.X,
            left.Y + right.Y,
            left.Z + right.Z,
            left.W + right.W);
    }
    public static Vector4 operator -(Vector4 left, Vector4 right)
    {
        return new Vector4(
            left.X - right.X,
            left.Y - right.Y,
            left.Z - right.Z,
            left.W - right.W);
    }
    /// <summary>
    /// Math.Min returns NaN if either component is NaN, and Max below does the same.
    /// </summary>
    public static Vector4 Min(Vector4 left, Vector4 right)
    {
        return new Vector4(
            Math.Min(left.X, right.X),
            Math.Min(left.Y, right.Y),
            Math.Min(left.Z, right.Z),
            Math.Min(left.W, right.W));
    }
    public static Vector4 Max(Vector4 left, Vector4 right)
    {
        return new Vector4(
            Math.Max(left.X, right.X),
            Math.Max(left.Y, right.Y),
            Math.Max(left.Z, right.Z),
            Math.Max(left.W, right.W));
    }
    /// <summary>
    /// The upper bound is applied first and the lower bound second, so the lower bound wins when
    /// min exceeds max. With value 5, min 3 and max 2, Min(5,2) gives 2, then Max(2,3) gives 3.
    /// </summary>
    public static Vector4 Clamp(Vector4 value, Vector4 min, Vector4 max)
    {
        return new Vector4(
            Math.Max(Math.Min(value.X, max.X), min.X),
            Math.Max(Math.Min(value.Y, max.Y), min.Y),
            Math.Max(Math.Min(value.Z, max.Z), min.Z),
            Math.Max(Math.Min(value.W, max.W), min.W));
    }
}
