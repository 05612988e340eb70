using System;
using System.Drawing;

/// <summary>
/// Rectangle defined by its left, top, right and bottom edges
/// </summary>
internal partial class RectangleF : RegionBase<BreakMode>, IOptionComparer<RectangleF>, ICounterSet, IItemCounter, ICloneableSource<RectangleF>, ICloneable, IEquatable<RectangleF>
{
    /// <summary>
    /// Checks whether all edges are zero
    /// </summary>
    public bool IsZero()
    {
        return GetLeft() == BreakMode.Zero && GetTop() == BreakMode.Zero && GetRight() == BreakMode.Zero && GetBottom() == BreakMode.Zero;
    }

    /// <summary>
    /// Left top corner x coordinate
    /// </summary>
    public BreakMode Left()
    {
        return GetLeft();
    }

    /// <summary>
    /// Left top corner y coordinate
    /// </summary>
    public BreakMode Top()
    {
        return GetTop();
    }

    /// <summary>
    /// Rectangle width
    /// </summary>
    public BreakMode Width()
    {
        return GetRight() - GetLeft();
    }

    /// <summary>
    /// Rectangle height
    /// </summary>
    public BreakMode Height()
    {
        return GetBottom() - GetTop();
    }

    /// <summary>
    /// Returns structure Rectangle in format RectangleF from System.Drawing
    /// </summary>
    public static explicit operator System.Drawing.RectangleF(RectangleF value)
    {
        return new System.Drawing.RectangleF((float)value.Left(), (float)value.Top(), (float)value.Width(), (float)value.Height());
    }

    /// <summary>
    /// Inflates the rectangle by the given amounts on each side
    /// </summary>
    /// <param name="location"></param>
    /// <param name="dx">Amount added to the left and right edges</param>
    /// <param name="dy">Amount added to the top and bottom edges</param>
    /// <returns></returns>
    public static RectangleF Inflate(RectangleF location, BreakMode dx, BreakMode dy)
    {
        return new RectangleF(location.GetTop() - dy, location.GetRight() + dx, location.GetBottom() + dy, location.GetLeft() - dx);
    }

    #region ICloneable Members

    public RectangleF Copy()
    {
        return new RectangleF(GetTop(), GetRight(), GetBottom(), GetLeft());
    }

    object ICloneable.Clone()
    {
        return this.Copy();
    }

    #endregion

    #region overrides
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
            return true;
        return this.Equals(obj as RectangleF);
    }

    public override int GetHashCode()
    {
        return GetCount();
    }

    #endregion

    #region IEquatable<RectangleF> Members

    public bool Equals(RectangleF other)
    {
        return base.Equals((RegionBase<BreakMode>)other);
    }
    #endregion

}
