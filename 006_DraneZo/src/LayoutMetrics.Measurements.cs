/*
 * Exposes metric entries stored in this element as floats through IStyleMetrics and ISized. Each
 * Compute method looks up a named item with FindItem and narrows its number to float, and the
 * explicit IStyleMetrics edges return those values. The scale, rotation, skew and opacity getters
 * return zero, and GetSize returns TopLeft.
 */
using System.Drawing;

internal sealed partial class LayoutMetrics : BaseElement2, IPlacementLayout, IStyleMetrics, ISized
{
    /// <summary>
    /// Returns a new, empty instance; no entries of this one are carried over.
    /// </summary>
    internal override ConfigNode2 CreateCopy()
    {
        return new LayoutMetrics();
    }

    float IStyleMetrics.GetRight()
    {
        return ComputeDescent();
    }

    float IStyleMetrics.GetBottom()
    {
        return ComputeWidth();
    }

    float IStyleMetrics.GetLeft()
    {
        return ComputeHeight();
    }

    public float GetScaleX()
    {
        return 0f;
    }

    public float GetScaleY()
    {
        return 0f;
    }

    public float GetRotation()
    {
        return 0f;
    }

    public float GetSkew()
    {
        return 0.0F;
    }

    public int GetOpacity()
    {
        return 0;
    }

    /// <summary>
    /// FindItem's result is used without a null check, so the entry has to be present.
    /// </summary>
    internal float ComputeWidth()
    {
        return (float)FindItem(StringTable5.Lookup(-844726521)).GetNumber();
    }

    internal float ComputeHeight()
    {
        return (float)FindItem(StringTable5.Lookup(-844726934)).GetNumber();
    }

    public MarginSet GetOrigin()
    {
        return null;
    }

    public ValueParser.AnchorPosition GetSize()
    {
        return ValueParser.AnchorPosition.TopLeft;
    }

    float IStyleMetrics.GetTop()
    {
        return ComputeAscent();
    }

    internal float ComputeAscent()
    {
        return (float)FindItem(StringTable5.Lookup(-844726322)).GetNumber();
    }

    internal float ComputeDescent()
    {
        return (float)FindItem(StringTable5.Lookup(-844726311)).GetNumber();
    }

    internal override string GetTypeName()
    {
        return StringTable5.Lookup(-844425072);
    }

    internal override string[] GetAliases()
    {
        return new string[] { NameProvider2.GetName(), KeyProvider2.GetKey() };
    }

    /// <summary>
    /// The SizeF takes ComputeHeight as its width and ComputeWidth as its height before ScaleSize
    /// is applied.
    /// </summary>
    public SizeF Size()
    {
        return ScaleSize(new SizeF(ComputeHeight(), ComputeWidth()));
    }

    public void Size(SizeF value)
    {
    }

    public void Place(Canvas2 canvas, PointF position, SizeF dimension)
    {
    }
}
