/*
 * Positional light whose FillComponents writes the unit vector from a surface point toward the
 * light into result[0] to result[2].
 */
using System;
using System.Drawing;

internal sealed class PointLight : NormalizedColor
{
    private float x;
    private float y;
    private float z;
    public PointLight(float x, float y, float z, Color color) : base(color)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    internal override void FillComponents(float px, float py, float pz, float[] result)
    {
        float inverse;
        float dx = x - px;
        float dy = y - py;
        float dz = z - pz;
        float length = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
        // A point at the light's own position gives length 0, so the zero vector is written
        // instead of dividing by zero; a light at (0,0,2) seen from the origin gives (0,0,1).
        if (length > 0)
        {
            inverse = 1 / length;
            dx *= inverse;
            dy *= inverse;
            dz *= inverse;
        }

        result[0] = dx;
        result[1] = dy;
        result[2] = dz;
    }

    internal override bool IsValid()
    {
        return false;
    }
}
