/*
 * Turns an azimuth and an elevation into a direction vector once, in the constructor. It then
 * returns that same vector for every component request and ignores the coordinates passed in.
 */
using System;
using System.Drawing;

internal sealed class SphericalColor : NormalizedColor
{
    private float x;

    private float y;

    private float z;

    private float azimuth;

    private float elevation;

    public SphericalColor(float azimuth, float elevation, Color color)
        : base(color)
    {
        this.azimuth = azimuth;
        this.elevation = elevation;
        // The vector has unit length: cos² of elevation times (cos² + sin² of azimuth), plus sin²
        // of elevation, equals 1. z depends only on elevation, and azimuth divides the remaining
        // cos of elevation between x and y.
        x = (float)(Math.Cos(DegreesToRadians(azimuth)) * Math.Cos(DegreesToRadians(elevation)));
        y = (float)(Math.Sin(DegreesToRadians(azimuth)) * Math.Cos(DegreesToRadians(elevation)));
        z = (float)Math.Sin(DegreesToRadians(elevation));
    }

    internal float GetAzimuth()
    {
        return azimuth;
    }

    internal float GetElevation()
    {
        return elevation;
    }

    internal override bool IsValid()
    {
        return true;
    }

    internal override void FillComponents(float float0, float float1, float float2, float[] components)
    {
        // The caller's array needs at least three slots. The three float arguments are not used.
        components[0] = x;
        components[1] = y;
        components[2] = z;
    }

    internal override float[][] FillBatch(float float0, float float1, float[][] source, float float3, int count)
    {
        // Makes count separate three-element rows, each holding the same vector, and ignores
        // source. A count of 0 gives an empty array, and a negative count makes the allocation
        // throw.
        float[][] array = new float[count][];
        for (int i = 0; i < count; i++)
        {
            array[i] = new float[3] { x, y, z };
        }
        return array;
    }
}
