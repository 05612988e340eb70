/*
 * Holds a 2x2 linear part (m11, m12, m21, m22) and an X/Y offset as a group item, with get_/set_
 * accessors for each value. Clone copies all six values and gives the copy a clone of the render
 * settings. Equals checks the base, then the exact runtime type, then each component.
 */
using System;

internal sealed class AffineMatrix2 : global::IGroupItem
{
    private float m11;
    private float m12;
    private float m21;
    private float m22;
    /// <summary>
    /// The offsets are not constructor parameters, so a newly constructed matrix has zero offsets
    /// until set_OffsetX or set_OffsetY is called.
    /// </summary>
    private float offsetX;
    private float offsetY;

    public AffineMatrix2(float m11,
               float m12,
               float m21,
               float m22)
    {
        this.m11 = m11;
        this.m12 = m12;
        this.m21 = m21;
        this.m22 = m22;
    }

    public float get_M11() { return m11; }

    public void set_M11(float value) { m11 = value; }

    public float get_M12() { return m12; }

    public void set_M12(float value) { m12 = value; }

    public float get_M21() { return m21; }

    public void set_M21(float value) { m21 = value; }

    public float get_M22() { return m22; }

    public void set_M22(float value) { m22 = value; }

    public float get_OffsetX() { return offsetX; }

    public void set_OffsetX(float value) { offsetX = value; }

    public float get_OffsetY() { return offsetY; }

    public void set_OffsetY(float value) { offsetY = value; }
    public override object Clone()
    {
        // The constructor takes only the linear part, so the two offsets are copied separately
        // below.
        var clone = new global::AffineMatrix2(m11,  m12,  m21,  m22);
        clone.offsetX = offsetX;
        clone.offsetY = offsetY;
        // The copy receives a cloned settings object rather than this instance's reference.
        clone.__ne95ee3e5fefe0ef4f98a4483((global::RenderSettings6)__nd22e35a8c575518155e9dd18().Clone());
        return clone;
    }

    public override bool Equals(object other)
    {
        if (object.ReferenceEquals(this,  other)) return true;
        if (!base.Equals(other)) return false;
        if (GetType() !=
            other.GetType()) return false;
        var matrix = (global::AffineMatrix2)other;
        // Components are compared with exact float equality, so values that differ only by
        // rounding are unequal. A NaN component makes two otherwise identical matrices unequal
        // unless they are the same reference.
        if ((float)(m12) != (float)(matrix.m12))
            return false;
        if ((float)(m22) != (float)(matrix.m22))
            return false;
        if ((float)(m11) != (float)(matrix.m11))
            return false;
        if ((float)(m21) != (float)(matrix.m21))
            return false;
        if (offsetX != matrix.offsetX) return false;
        if (offsetY != matrix.offsetY) return false;
        return true;
    }
}
