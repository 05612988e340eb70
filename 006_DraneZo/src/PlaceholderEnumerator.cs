/*
 * An inert layout item with zero position, offset, width, spacing and measure, empty bounds and
 * text, and a horizontal scale of 1. Setting its position or rendering it has no effect. It
 * reports itself as disabled, invisible and flagged. Any attempt to enumerate it throws
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;


internal sealed class PlaceholderEnumerator : LayoutItem3
{
    #region Fields
    /// <summary>
    /// Shared static instances, so every getter that returns a point or box hands back the same
    /// zero value and never allocates.
    /// </summary>
    private static readonly PointF _emptyPoint = new PointF(0, 0);
    private static readonly RectangleF _emptyBoundingBox = new RectangleF();
    #endregion
    #region Properties
    internal override PointF GetPosition()
    {
        return _emptyPoint;
    }
    internal override void SetPosition(PointF value)
    {
        //do nothing
    }
    internal override RectangleF GetBounds2()
    {
        return _emptyBoundingBox;
    }
    internal override void Render(ResizableBox value)
    {
        //do nothing
    }
    internal override string GetLabel()
    {
        return string.Empty;
    }
    internal override float GetWidth()
    {
        return 0.0f;
    }
    internal override PointF GetOffset()
    {
        return _emptyPoint;
    }
    internal override float GetHorizontalScale()
    {
        // Returns 1 rather than 0, unlike the other numeric getters in this class.
        return 1.0f;
    }
    internal override ElementKind2 GetFont()
    {
        return default(ElementKind2);
    }
    internal override float GetSpacing()
    {
        return 0.0f;
    }
    public override IEnumerator<PositionedItem> GetEnumerator()
    {
        // GetEnumerator, MoveNext, Reset and Current all throw the same InvalidOperationException,
        // built from a StringTable5 message followed by this item's ToString().
        throw new InvalidOperationException(StringTable5.Lookup(-844708381) + this.ToString());
    }
    public override bool MoveNext()
    {
        throw new InvalidOperationException(StringTable5.Lookup(-844708381) + this.ToString());
    }
    public override void Reset()
    {
        throw new InvalidOperationException(StringTable5.Lookup(-844708381) + this.ToString());
    }
    internal override bool IsEnabled()
    {
        return false;
    }
    public override PositionedItem Current
    {
        get { throw new InvalidOperationException(StringTable5.Lookup(-844708381) + this.ToString()); }
    }
    internal override float GetMeasure()
    {
        return 0.0f;
    }
    internal override bool IsVisible()
    {
        return false;
    }
    internal override string GetText()
    {
        return string.Empty;
    }
    /// <summary>
    /// The only predicate here that returns true; IsEnabled and IsVisible both return false.
    /// </summary>
    public override bool IsFlagged()
    {
        return true;
    }
    #endregion
}
