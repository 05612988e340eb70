/*
 * Holds mutable render settings behind getter and setter pairs, with a Clone and a value-based
 * Equals. The constructor runs Reset, which gives position and target fresh three-zero ColorValue8
 * values and gives brush and fill mode their defaults; the other fields take their initializers.
 * Equals checks every field and compares floats by bit pattern, while GetHashCode mixes only label
 * and count, which objects that are equal under Equals always share.
 */
using System;

sealed class RenderSettings6
{
    /// <summary>
    /// Null until set; Equals treats a null array and an empty array as unequal.
    /// </summary>
    private float[] samples;

    private float radius;

    private ColorValue8 position;

    private ColorValue8 target;

    private bool isLocked;

    /// <summary>
    /// Non-zero defaults are isVisible true, count 5, both scales 1 and a fixed label; the other
    /// numbers start at zero.
    /// </summary>
    private bool isVisible = true;

    private CodeIndex brush;

    private BrushRef fillMode;

    private int count = 5;

    private float width;

    private float height;

    private float depth;

    private float scaleX = 1f;

    private float scaleY = 1f;

    private string label = "D Black";

    public RenderSettings6()
    {
        Reset();
    }

    /// <summary>
    /// Called only from the constructor, so position and target are non-null on a new instance
    /// until SetPosition or SetTarget stores null.
    /// </summary>
    private void Reset()
    {
        position = new ColorValue8((short)0, (short)0, (short)0);
        target = new ColorValue8((short)0, (short)0, (short)0);
        brush = default(CodeIndex);
        fillMode = default(BrushRef);
    }

    /// <summary>
    /// Returns the stored array itself, so changes made to it alter these settings; Clone gives a
    /// separate array.
    /// </summary>
    public float[] GetSamples()
    {
        return samples;
    }

    public void SetSamples(float[] value)
    {
        samples = value;
    }

    public float GetRadius()
    {
        return radius;
    }

    public void SetRadius(float value)
    {
        radius = value;
    }

    public ColorValue8 GetPosition()
    {
        return position;
    }

    public void SetPosition(ColorValue8 value)
    {
        position = value;
    }

    public BrushRef GetFillMode()
    {
        return fillMode;
    }

    public void SetFillMode(BrushRef value)
    {
        fillMode = value;
    }

    public ColorValue8 GetTarget()
    {
        return target;
    }

    public void SetTarget(ColorValue8 value)
    {
        target = value;
    }

    public bool GetIsLocked()
    {
        return isLocked;
    }

    public void SetIsLocked(bool value)
    {
        isLocked = value;
    }

    public bool GetIsVisible()
    {
        return isVisible;
    }

    public void SetIsVisible(bool value)
    {
        isVisible = value;
    }

    public CodeIndex GetBrush()
    {
        return brush;
    }

    public void SetBrush(CodeIndex value)
    {
        brush = value;
    }

    public int GetCount()
    {
        return count;
    }

    public void SetCount(int value)
    {
        count = value;
    }

    public float GetWidth()
    {
        return width;
    }

    public void SetWidth(float value)
    {
        width = value;
    }

    public float GetHeight()
    {
        return height;
    }

    public void SetHeight(float value)
    {
        height = value;
    }

    public float GetDepth()
    {
        return depth;
    }

    public void SetDepth(float value)
    {
        depth = value;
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

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    /// <summary>
    /// The samples array is copied twice, once by Clone and once by Array.Copy, and both give a
    /// separate array of equal length. A null label stays null in the copy.
    /// </summary>
    public object Clone()
    {
        // The new instance runs its constructor and Reset first, and the initializer then replaces
        // every field. Position and target are cloned, so Clone needs both to be non-null; brush
        // and fill mode are assigned directly.
        RenderSettings6 copy = new RenderSettings6
        {
            samples = ((samples == null) ? null : ((float[])samples.Clone())),
            radius = radius,
            position = (ColorValue8)position.Clone(),
            target = (ColorValue8)target.Clone(),
            isLocked = isLocked,
            isVisible = isVisible,
            brush = brush,
            fillMode = fillMode,
            count = count,
            width = width,
            height = height,
            depth = depth,
            scaleX = scaleX,
            scaleY = scaleY,
            label = (label == null) ? null : new string(label.ToCharArray())
        };
        if (samples != null)
        {
            copy.samples = new Single[samples.Length];
            Array.Copy(samples, copy.samples, samples.Length);
        }
        return copy;
    }

    /// <summary>
    /// Reference identity, null and exact runtime type are checked first; the remaining checks
    /// return false at the first field that differs.
    /// </summary>
    public override bool Equals(object obj)
    {
        if ((object)this == obj)
        {
            return true;
        }
        if (obj == null)
        {
            return false;
        }
        if (GetType() != obj.GetType())
        {
            return false;
        }
        RenderSettings6 other = (RenderSettings6)obj;
        // Two null positions match; a non-null position defers to ColorValue8.Equals.
        if (position == null)
        {
            if (other.position != null)
            {
                return false;
            }
        }
        else if (!position.Equals(other.position))
        {
            return false;
        }
        // Compares the arrays element by element, by bit pattern, so clones with equal samples are equal.
        if (!SamplesEqual(samples, other.samples))
        {
            return false;
        }
        if (target == null)
        {
            if (other.target != null)
            {
                return false;
            }
        }
        else if (!target.Equals(other.target))
        {
            return false;
        }
        // String.Equals compares ordinally, so labels that differ only in case are unequal.
        if (label == null)
        {
            if (other.label != null)
            {
                return false;
            }
        }
        else if (!label.Equals(other.label))
        {
            return false;
        }
        // Booleans and count are compared directly, while fillMode and brush use the != operator
        // of their own types.
        if (isLocked != other.isLocked)
        {
            return false;
        }
        if (isVisible != other.isVisible)
        {
            return false;
        }
        if (fillMode != other.fillMode)
        {
            return false;
        }
        if (brush != other.brush)
        {
            return false;
        }
        // Comparing bits makes a NaN equal to a NaN with the same bits, but makes 0f and -0f
        // unequal, unlike ==.
        if (BitConverter.SingleToInt32Bits(radius) != BitConverter.SingleToInt32Bits(other.radius))
        {
            return false;
        }
        if (count != other.count)
        {
            return false;
        }
        if (BitConverter.SingleToInt32Bits(width) != BitConverter.SingleToInt32Bits(other.width))
        {
            return false;
        }
        if (BitConverter.SingleToInt32Bits(height) != BitConverter.SingleToInt32Bits(other.height))
        {
            return false;
        }
        if (BitConverter.SingleToInt32Bits(depth) != BitConverter.SingleToInt32Bits(other.depth))
        {
            return false;
        }
        if (BitConverter.SingleToInt32Bits(scaleX) != BitConverter.SingleToInt32Bits(other.scaleX))
        {
            return false;
        }
        if (BitConverter.SingleToInt32Bits(scaleY) != BitConverter.SingleToInt32Bits(other.scaleY))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Uses only label and count, both compared exactly in Equals, so equal objects hash alike; for
    /// example, a null label with count 5 hashes to 0 ^ 5 = 5.
    /// </summary>
    public override int GetHashCode()
    {
        return (label == null ? 0 : label.GetHashCode()) ^ count;
    }

    /// <summary>
    /// The same reference, including both null, is equal; one null or a length mismatch is not. For
    /// example, {0f} and {-0f} differ, while two arrays holding float.NaN are equal.
    /// </summary>
    private static bool SamplesEqual(float[] a, float[] b)
    {
        if (a == b)
        {
            return true;
        }
        if (a == null || b == null || a.Length != b.Length)
        {
            return false;
        }
        for (int i = 0; i < a.Length; i++)
        {
            if (BitConverter.SingleToInt32Bits(a[i]) != BitConverter.SingleToInt32Bits(b[i]))
            {
                return false;
            }
        }
        return true;
    }
}
