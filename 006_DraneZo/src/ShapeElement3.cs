/*
 * Wraps a TextBlock2 model as a PathNode2. Location, label, font and model bounds are read
 * straight from the model, while the element keeps its own bounds rectangle, style flags, zoom,
 * selection state and layout-group lists. The constructor and SetModel both recompute bounds and
 * flags from the model. The current TextMeasureContext's layout settings decide whether the
 * rectangle is built from location and size or taken from the model. The constructor also parses a
 * scale factor from the model's resources, a base width from its tag and a line weight from its
 * name, and every enumeration member throws.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

internal sealed class ShapeElement3 : PathNode2
{
    private bool selected;
    private float scaleFactor;
    private int lineWeight;
    private float baseWidth;
    private bool enabled;
    private Region clipRegion;
    private RegionLayout.LayoutGroup anchor;
    /// <summary>
    /// Own copy of the layout rectangle, filled by UpdateBounds and changed by MergeBounds and
    /// ClearBounds; GetBounds2 returns this field, whereas GetBounds and GetModelBounds return the
    /// model's bounds, so the two can differ.
    /// </summary>
    private RectangleF bounds;
    private TextBlock2 model;
    private ColorValue9 fillStyle;
    private ElementFlags2 flags;
    private IList<RegionLayout.LayoutGroup> children = new List<RegionLayout.LayoutGroup>();
    private IList<RegionLayout.LayoutGroup> ports = new List<RegionLayout.LayoutGroup>();
    /// <summary>
    /// Starts true and is cleared by OnRefresh; nothing in this class sets it back.
    /// </summary>
    private bool active = true;
    /// <summary>
    /// Stays 1 unless UpdateBounds takes its fixed-layout branch with a tree present; later calls
    /// that take the other branch leave the last value in place.
    /// </summary>
    private float zoom = 1f;

    internal ShapeElement3(TextBlock2 model)
    {
        this.model = model;
        // Captured once here from the current layout engine; SetModel does not refresh it, and
        // only SetEnabled changes it later.
        enabled = TextMeasureContext.GetCurrent().GetLayoutEngine().IsEditable();
        // The model must already be assigned, since both of these calls read from it.
        UpdateBounds();
        UpdateFlags();
        if (model.GetResources().ContainsKey(StringDecoder2.GetString(1580669246)))
        {
            // Invariant culture makes a value such as "1.5" parse the same under any locale; a
            // non-numeric value makes float.Parse throw and the constructor fail.
            scaleFactor = float.Parse(model.GetResources()[StringDecoder2.GetString(1580669246)], CultureInfo.InvariantCulture);
        }
        // baseWidth stays 0 unless the tag is a boxed float; IsWithinHitRange divides by it.
        if (model.GetTag() is float)
        {
            baseWidth = (float)model.GetTag();
        }
        if (!string.IsNullOrEmpty(this.model.GetName()))
        {
            // A non-empty name that is not an integer makes int.Parse throw.
            lineWeight = int.Parse(this.model.GetName());
        }
        SetPosition(this.model.GetLocation());
    }

    internal static readonly float defaultMargin = 0.3f;
    private static readonly int defaultOpacity = 1;

    internal float GetScaleFactor()
    {
        return scaleFactor;
    }

    public bool IsSelected3()
    {
        return selected;
    }

    public void SetSelected(bool value)
    {
        selected = value;
    }

    internal int GetLineWeight()
    {
        return lineWeight;
    }

    internal float GetZoom()
    {
        return zoom;
    }

    internal bool IsWithinHitRange()
    {
        // Labels that are empty or longer than one character always count as within range.
        if (GetLabel().Length != 1)
        {
            return true;
        }
        // Example: glyph width 10 with base width 6 gives about 1.67, so true; width 14 gives
        // about 2.33, so false. With base width 0 the quotient is infinity or NaN, and both
        // compare false.
        return GetStyle().GetCharWidth(GetLabel()[0]) / baseWidth < 2f;
    }

    private void UpdateBounds()
    {
        TextLayoutSettings settings = TextMeasureContext.GetCurrent().GetLayoutEngine();
        // The rectangle is built from location and size only when alignment is Fixed or visible is
        // set, and the mode is also 0; every other case falls through to the model's bounds.
        if (settings.GetAlignment() == DisplayMode4.Fixed || settings.GetVisible())
        {
            if ((int)settings.GetMode() == 0)
            {
                PointF location = model.GetLocation();
                bounds = new RectangleF(location.X, location.Y, model.GetSize().Width, model.GetSize().Height);
                if (model.GetTree() != null)
                {
                    // Ratio of target to source scale: a target of 2 over a source of 1 gives zoom
                    // 2.
                    zoom = model.GetTree().GetTargetScale() / model.GetTree().GetSourceScale();
                }
                // Returning here keeps the fallback below from overwriting the built rectangle.
                return;
            }
        }
        bounds = model.GetBounds();
    }

    internal RectangleF GetBounds()
    {
        return model.GetBounds();
    }

    internal TextBlock2 GetModel()
    {
        return model;
    }

    internal void SetModel(TextBlock2 value)
    {
        model = value;
        UpdateBounds();
        UpdateFlags();
    }

    internal RegionLayout.LayoutGroup GetAnchor()
    {
        return anchor;
    }

    internal void SetAnchor(RegionLayout.LayoutGroup value)
    {
        anchor = value;
    }

    internal override void ApplyStyle(SizedItem item)
    {
    }

    private void UpdateFlags()
    {
        // Flags are reset first, then the bold and italic bits are OR-ed onto them, so no old bits
        // remain after SetModel.
        flags = ElementFlags2.Regular;
        if ((int)model.GetFont().GetStyle() == 0)
        {
            flags = ElementFlags2.Regular;
        }
        // Bit 1 adds Bold and bit 2 adds Italic, so a font style of 3 yields Bold | Italic.
        if (((int)model.GetFont().GetStyle() & 1) == 1)
        {
            flags |= ElementFlags2.Bold;
        }
        if (((int)model.GetFont().GetStyle() & 2) == 2)
        {
            flags |= ElementFlags2.Italic;
        }
    }

    internal override PointF GetLocation()
    {
        return model.GetLocation();
    }

    internal override void SetLocation(PointF location)
    {
        model.SetLocation(location);
    }

    internal override string GetLabel()
    {
        return model.GetText();
    }

    internal override void Refresh()
    {
        Console.Out.WriteLine(string.Format(StringDecoder2.GetString(1580690619), model.GetText()));
        Console.Out.WriteLine(StringDecoder2.GetString(1580691294));
    }

    internal void MergeBounds(ShapeElement3 other)
    {
        RectangleF otherBounds = other.GetBounds2();
        // The other element's label is appended to this model together with its width, then the
        // rectangles are united: (0,0,10,5) with (10,0,4,5) gives (0,0,14,5).
        model.AppendText(other.GetLabel(), otherBounds.Width);
        bounds = RectangleF.Union(GetBounds2(), other.GetBounds2());
    }

    internal void ClearBounds()
    {
        model.ClearText();
        // Resets to a zero-sized rectangle at the origin.
        bounds = default(RectangleF);
    }

    internal override float GetRotation()
    {
        return model.GetFont().GetSize();
    }

    internal TextFont GetStyle()
    {
        return model.GetFont();
    }

    internal TextFont GetPathStyle()
    {
        return model.GetFont();
    }

    internal override ElementFlags2 GetContext()
    {
        return flags;
    }

    internal ColorValue9 GetModelFill()
    {
        // Comes from the model's transform, independent of the fillStyle field that SetFillStyle
        // stores.
        return model.GetTransform();
    }

    internal ColorValue9 GetFillStyle()
    {
        return fillStyle;
    }

    internal void SetFillStyle(ColorValue9 value)
    {
        fillStyle = value;
    }

    internal bool IsActive()
    {
        return active;
    }

    internal override RectangleF GetBounds2()
    {
        return bounds;
    }

    internal RectangleF GetAdjustedBounds()
    {
        // Moves the rectangle up by its own height: (2,10,5,3) becomes (2,7,5,3).
        return new RectangleF(bounds.Left, bounds.Top - bounds.Height, bounds.Width, bounds.Height);
    }

    internal RectangleF GetModelBounds()
    {
        return model.GetBounds();
    }

    internal override PointF GetOffset()
    {
        RectangleF area = GetBounds2();
        // Centre of the element's own bounds: (0,0,10,4) gives (5,2).
        return new PointF(area.Width / 2f + area.X, area.Height / 2f + area.Y);
    }

    internal override float GetOpacity()
    {
        return defaultOpacity;
    }

    internal override float GetScale()
    {
        return defaultMargin;
    }

    internal override void OnRefresh()
    {
        active = false;
    }

    public override IEnumerator<GridCursor> GetEnumerator()
    {
        // Every enumeration member throws, with the element's ToString appended to the message.
        throw new InvalidOperationException(StringDecoder2.GetString(1580687571) + ToString());
    }

    public override bool MoveNext()
    {
        throw new InvalidOperationException(StringDecoder2.GetString(1580687571) + ToString());
    }

    public override void Reset()
    {
        throw new InvalidOperationException(StringDecoder2.GetString(1580687571) + ToString());
    }

    internal override bool IsSelected()
    {
        return false;
    }

    public override GridCursor Current
    {
        get
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580687571) + ToString());
        }
    }

    internal override float GetWidth()
    {
        return GetBounds2().Width;
    }

    internal override string GetTitle()
    {
        return model.GetFont().GetFontName();
    }

    internal override bool IsVisible()
    {
        return true;
    }

    internal float GetBaseWidth()
    {
        return baseWidth;
    }

    internal bool IsEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }

    internal IList<RegionLayout.LayoutGroup> GetChildren()
    {
        return children;
    }

    internal void SetChildren(IList<RegionLayout.LayoutGroup> value)
    {
        children = value;
    }

    internal IList<RegionLayout.LayoutGroup> GetPorts()
    {
        return ports;
    }

    internal void SetPorts(IList<RegionLayout.LayoutGroup> value)
    {
        ports = value;
    }

    internal Region GetClipRegion()
    {
        if (clipRegion == null)
        {
            // Created from an empty rectangle on the first call and reused by every later call.
            clipRegion = new Region(Rectangle.Empty);
        }
        return clipRegion;
    }
}
