/*
 * Holds exactly eight floats as four x,y pairs. The white point is the first pair, indices 0 and
 * 1, and the black point is the last pair, indices 6 and 7.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class QuadShape : ColorSpaceBase
{
    private float[] coordinates;

    public QuadShape(float[] coordinates)
    {
        // Any length other than 8 throws, and a null array throws on the Length access.
        if (coordinates.Length != 8)
        {
            throw new System.SystemException(StringDecoder2.GetString(1581188453));
        }
        this.coordinates = coordinates;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override float[] GetWhitePoint()
    {
        float[] point = new float[2];
        point[0] = coordinates[0];
        point[1] = coordinates[1];
        return point;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override float[] GetBlackPoint()
    {
        float[] point = new float[2];
        point[0] = coordinates[6];
        point[1] = coordinates[7];
        return point;
    }

    public float[] GetCoordinates()
    {
        return coordinates;
    }

    public void SetCoordinates(float[] value)
    {
        coordinates = value;
    }

    /// <summary>
    /// Gives the copy a cloned store and its own coordinate array, so changing one object's
    /// coordinates does not affect the other.
    /// </summary>
    public override object Clone()
    {
        QuadShape copy = new QuadShape();
        copy.SetStore((RenderSettings6)GetStore().Clone());
        if (coordinates != null)
        {
            copy.coordinates = new float[coordinates.Length];
            coordinates.CopyTo(copy.coordinates, 0);
        }
        return copy;
    }
}
