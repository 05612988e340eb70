/*
 * Computes how strongly a spot light reaches a point. The constructor fixes the cone: the cosine
 * of the cutoff angle and a unit axis from the position toward the target. ComputeIntensity writes
 * the unit direction from the point to the light into the caller's array. It returns zero outside
 * the cone; inside, it returns a soft-edge factor times the axis cosine raised to the exponent.
 * ApplyIntensity and FillIntensityRow reuse that result, and ComputeGrid fills one row per step
 * along the first coordinate.
 */
using System;

/// <summary>
/// Spot light source.
/// </summary>
internal sealed class SpotLight : LightBase
{
    private float positionX;
    private float positionY;
    private float positionZ;
    private float targetX;
    private float targetY;
    private float targetZ;
    private float exponent;
    private float cutoffAngle;
    private float cosCutoff;
    private readonly float[] axis = new float[3];

    public SpotLight( float x, float y, float z, float x1, float y1, float z1, float exponent, float cutoffAngle,
                System.Drawing.Color color )
        : base( color )
    {
        positionX = x;
        positionY = y;
        positionZ = z;
        targetX = x1;
        targetY = y1;
        targetZ = z1;
        this.exponent = exponent;
        this.cutoffAngle = cutoffAngle;
        // The angle is in degrees and converted to radians, so a cutoff of 30 gives a cosCutoff of
        // about 0.866.
        cosCutoff = (float)Math.Cos( Math.PI / 180 * cutoffAngle );
        axis[0] = x1 - x;
        axis[1] = y1 - y;
        axis[2] = z1 - z;
        // Normalising once here lets ComputeIntensity treat the dot product with the axis as a
        // cosine directly.
        float inv_length = 1.0f / (float)Math.Sqrt( axis[0] * axis[0] + axis[1] * axis[1] + axis[2] * axis[2] );
        axis[0] *= inv_length;
        axis[1] *= inv_length;
        axis[2] *= inv_length;
    }

    public float ComputeIntensity( float x, float y, float z, float[] direction )
    {
        float pow;
        float vx = positionX - x;
        float vy = positionY - y;
        float vz = positionZ - z;
        float inv_length = 1.0f / (float)Math.Sqrt( vx * vx + vy * vy + vz * vz );
        vx *= inv_length;
        vy *= inv_length;
        vz *= inv_length;
        // The vector points from the surface to the light, while the axis points away from the
        // light, so negating gives the cosine between the outgoing ray and the axis.
        float dot = -( vx * axis[0] + vy * axis[1] + vz * axis[2] );
        // The direction is stored before the cone test, so callers get it even when the intensity
        // is zero.
        direction[0] = vx;
        direction[1] = vy;
        direction[2] = vz;
        // Points exactly on the cone edge count as outside.
        if ( dot <= cosCutoff )
            return 0;
        // Six squarings raise the ratio cosCutoff/dot to the 64th power. For a ratio of 0.9 that
        // is about 0.0012, so the edge factor is about 0.9988. As dot nears cosCutoff the ratio
        // nears 1 and the factor falls to 0, which softens the rim.
        pow = cosCutoff / dot;
        pow *= pow;
        pow *= pow;
        pow *= pow;
        pow *= pow;
        pow *= pow;
        pow *= pow;
        pow = 1 - pow;
        // Inside the cone the falloff toward the rim is sharpened by dot^exponent, so a larger
        // exponent gives a tighter spot.
        return pow * (float)Math.Pow( dot, exponent );
    }

    public override bool IsDirectional()
    {
        return false;
    }

    public float GetPositionX()
    {
        return positionX;
    }

    public float GetPositionY()
    {
        return positionY;
    }

    public float GetPositionZ()
    {
        return positionZ;
    }

    public float GetTargetX()
    {
        return targetX;
    }

    public float GetTargetY()
    {
        return targetY;
    }

    public float GetTargetZ()
    {
        return targetZ;
    }

    public float GetExponent()
    {
        return exponent;
    }

    public float GetCutoffAngle()
    {
        return cutoffAngle;
    }

    /// <summary>
    /// The result array receives the unit direction to the light and is then scaled by the
    /// intensity, so it needs at least three slots.
    /// </summary>
    public void ApplyIntensity( float u, float v, float w, float[] result )
    {
        float scale = ComputeIntensity( u, v, w, result );
        result[0] *= scale;
        result[1] *= scale;
        result[2] *= scale;
    }

    public void FillIntensityRow( float s, float t, float u, float[] result )
    {
        // Slots 0 to 2 receive the direction and slot 3 the intensity, so each row needs four
        // slots.
        result[3] = ComputeIntensity( s, t, u, result );
    }

    /// <summary>
    /// A null r is allocated as num rows of four floats. Row i uses u + i*du, the fixed v, and
    /// abcd[i][3] as the third coordinate.
    /// </summary>
    public float[][] ComputeGrid( float u, float v, float du, int num, float[][] abcd, float[][] r )
    {
        if ( r == null )
            r = ArrayFactory.CreateJagged( num, 4 );
        for ( int i = 0; i < num; i++ )
        {
            FillIntensityRow( u, v, abcd[i][3], r[i] );
            u += du;
        }
        return r;
    }
}
