/*
 * Holds a float array with a scaling type and X and Y scales, defaulting to anisotropic scaling
 * and 50 for each scale. Equality and hashing compare the scales by bit pattern, the scaling by
 * value and the array by reference. Two instances are therefore equal only when they share the
 * same array.
 */
using System;

internal sealed class TransformData
{
    #region Fields
    private float[] values;
    private Aspose.Pcl.Vector.ScalingType scaling;
    private float scaleX = 50f;
    private float scaleY = 50f;
    #endregion

    #region Constructors
    public TransformData(float[] values)
    {
        SetDefaults();
        this.values = values;
    }

    public TransformData(float[] values, Aspose.Pcl.Vector.ScalingType scaling)
    {
        SetDefaults();
        this.values = values;
        this.scaling = scaling;
    }

    public TransformData(float[] values, Aspose.Pcl.Vector.ScalingType scaling, float scaleX, float scaleY)
    {
        SetDefaults();
        this.values = values;
        this.scaling = scaling;
        // Values of -1 or below keep the default of 50, so -1 leaves 50 while -0.5 is stored.
        if (scaleX > -1f)
        {
            this.scaleX = scaleX;
        }

        if (scaleY > -1f)
        {
            this.scaleY = scaleY;
        }
    }

    private void SetDefaults()
    {
        scaling = Aspose.Pcl.Vector.ScalingType.Anisotropic;
    }
    #endregion

    #region Public/Internal Methods
    public float[] GetValues()
    {
        return values;
    }

    public void SetValues(float[] value)
    {
        values = value;
    }

    public Aspose.Pcl.Vector.ScalingType GetScaling()
    {
        return scaling;
    }

    public void SetScaling(Aspose.Pcl.Vector.ScalingType value)
    {
        scaling = value;
    }

    public float GetScaleX()
    {
        return scaleX;
    }

    public void SetScaleX(float value)
    {
        scaleX = value;
    }

    public float GetScaleY()
    {
        return scaleY;
    }

    public void SetScaleY(float value)
    {
        scaleY = value;
    }

    public object Clone()
    {
        // The copy shares the same values array, which keeps it equal to the source under Equals.
        TransformData copy = new TransformData(values, scaling, scaleX, scaleY);
        return copy;
    }

    public override int GetHashCode()
    {
        int prime = 31;
        int hash = 1;
        hash = prime * hash + FloatBits(scaleY);
        // Arrays hash by reference, which matches the reference comparison in Equals.
        hash = prime * hash + values.GetHashCode();
        hash = prime * hash + FloatBits(scaleX);
        hash = prime * hash + scaling.GetHashCode();
        return hash;
    }

    public override bool Equals(object obj)
    {
        if (obj == null || GetType() != obj.GetType())
        {
            return false;
        }

        TransformData other = (TransformData)obj;
        // Comparing bits makes a NaN equal to an identical NaN, but makes 0.0 unequal to -0.0.
        if (FloatBits(scaleY) != FloatBits(other.scaleY))
        {
            return false;
        }

        if (!object.Equals(values, other.values))
        {
            return false;
        }

        if (FloatBits(scaleX) != FloatBits(other.scaleX))
        {
            return false;
        }

        if (scaling != other.scaling)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reinterprets the float's four bytes as an int, so the result depends only on the stored
    /// bits.
    /// </summary>
    private static int FloatBits(float value)
    {
        return BitConverter.ToInt32(BitConverter.GetBytes(value), 0);
    }
    #endregion
}
