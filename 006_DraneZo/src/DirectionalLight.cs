/*
 * Holds a colour from the base class plus a stored x, y, z triple, and always reports itself as
 * not ambient. ComputeDirectionTo writes the normalised vector from a given point toward the
 * stored triple into a caller's array.
 */
using System;
using System.Drawing;

internal sealed class DirectionalLight : ColorModel2 {
    private float x;
    private float y;
    private float z;

    public DirectionalLight(float a, float b, float c, Color d) : base(d) {
        x = a;
        y = b;
        z = c;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsAmbient() {
        return false;
    }

    public float GetDirectionX() {
        return x;
    }

    public float GetDirectionY() {
        return y;
    }

    public float GetDirectionZ() {
        return z;
    }

    public void ComputeDirectionTo(float a, float b, float c, float[] d) {
        float num = x - a;
        float num2 = y - b;
        float num3 = z - c;
        float num4 = (float)Math.Sqrt(num * num + num2 * num2 + num3 * num3);
        // When the point equals the stored triple the length is 0, and the zero vector is written
        // unscaled to avoid dividing by zero. With stored (3,4,0) and the origin as the point, the
        // result is (0.6,0.8,0).
        if (num4 > 0f) {
            float num5 = 1f / num4;
            num *= num5;
            num2 *= num5;
            num3 *= num5;
        }

        // The array needs at least three elements.
        d[0] = num;
        d[1] = num2;
        d[2] = num3;
    }
}
