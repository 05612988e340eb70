/*
 * Abstract layout box that owns a list of child boxes, sizes itself from the element's
 * IGlyphMetrics values and can split its children across a vertical cut for pagination. The
 * constructor reads the element's layout flow, area settings and image alignment.
 * AccumulateMargins adds margins to accumulatedWidth and accumulatedHeight, which ComputeSize uses
 * when a dimension is automatic. Split first searches for a cut, lowering it to the top of any
 * child that cannot be split or that carries pending page-area settings, then distributes children
 * into two new containers from ElementFactory7 and fixes both their sizes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal abstract class LayoutContainer2 : LayoutBox9
{
    private readonly EnumNameParser.LayoutFlow layoutFlow;
    protected bool autoHeight;
    protected bool autoWidth;
    protected MeasurementProvider spacing;
    internal float accumulatedWidth;
    internal float accumulatedHeight;
    protected IGlyphMetrics style;
    /// <summary>
    /// Set only on the two parts produced by Split, making ComputeSize return the size given
    /// through SetSize instead of recomputing it.
    /// </summary>
    private bool sizesAreCached;
    private SettingsEntry areaSettings;
    private EnumNameParser.ClipArea alignment;
    /// <summary>
    /// An orientation of ContentArea makes Split push this container whole into the second part
    /// once, after which Split resets it to None.
    /// </summary>
    private EnumNameParser.ClipArea orientation;
    internal abstract void ApplyLayout();
    internal List<LayoutBox9> children = new List<LayoutBox9>();
    internal LayoutContainer2(IColorProfileHolder element) : base((IDrawableSurface)element)
    {
        element.SetRenderingIntent(this);
        style = element as IGlyphMetrics;
        if (style == null)
            throw new ArgumentException();
        // A zero line gap or advance width means that dimension is automatic and is derived from
        // accumulated content.
        autoHeight = style.GetLineGap() == 0f;
        autoWidth = style.GetAdvanceWidth() == 0f;
        spacing = style.GetGlyphPath();
        if (element == null)
            throw new ArgumentException();
        layoutFlow = element.GetColorProfile();
        DrawingElement drawing = element as DrawingElement;
        if (drawing != null)
        {
            // Default or Row flow sets the alignment to ContentArea, which CanHaveChildren reads;
            // image settings below can replace it.
            if (layoutFlow == 0 || layoutFlow == EnumNameParser.LayoutFlow.Row)
                alignment = EnumNameParser.ClipArea.ContentArea;
            areaSettings = drawing.FindChild(SettingsEntry.GetTypeLabel()) as SettingsEntry;
            DefaultTemplate template = drawing.GetChildren().FindByName(StringDecoder2.GetString(1580918425)) as DefaultTemplate;
            // A template found by name replaces any SettingsEntry child, building fresh settings
            // from three of its named items.
            if (template != null)
            {
                areaSettings = new SettingsEntry();
                areaSettings.SetDefaultValue((EnumNameParser.PageRegion)template.FindItem(StringDecoder2.GetString(1580918527)).GetValue());
                areaSettings.SetDescription((string)template.FindItem(StringDecoder2.GetString(1580434782)).GetValue());
                areaSettings.SetVisible((bool)template.FindItem(StringDecoder2.GetString(1580918510)).GetValue());
            }
            ImageElementSettings imageSettings = drawing.FindChild(ImageElementSettings.DefaultTypeName()) as ImageElementSettings;
            if (imageSettings != null)
            {
                alignment = imageSettings.GetAlignment();
                orientation = imageSettings.GetOrientation();
            }
        }
    }
    protected virtual void AccumulateMargins()
    {
        if (spacing != null)
        {
            // Width takes both horizontal margins, height only the ReadMinimum margin.
            accumulatedWidth += spacing.ReadMaximum() + spacing.ReadThreshold();
            accumulatedHeight += spacing.ReadMinimum();
        }
    }
    protected float RemainingWidth()
    {
        // Requires spacing to be non-null. With automatic width the limit is GetYMin, or
        // uint.MaxValue when that is zero, which acts as unbounded; otherwise it is the fixed
        // advance width. Example: fixed width 200 with margins 10 and 5 gives 185.
        float widthMargin = spacing.ReadMaximum() + spacing.ReadThreshold();
        return (autoWidth
            ? style.GetYMin() == 0f ? uint.MaxValue : style.GetYMin()
            : style.GetAdvanceWidth()) - widthMargin;
    }
    protected float RemainingHeight()
    {
        // Same pattern vertically: GetRightBearing, or uint.MaxValue when that is zero, under
        // automatic height, else the line gap, minus ReadTolerance and ReadMinimum.
        float heightMargin = spacing.ReadTolerance() + spacing.ReadMinimum();
        return (autoHeight
            ? style.GetRightBearing() == 0f ? uint.MaxValue : style.GetRightBearing()
            : style.GetLineGap()) - heightMargin;
    }
    protected override SizeF ComputeSize()
    {
        if (sizesAreCached)
        {
            return base.ComputeSize();
        }
        float height;
        // Automatic height uses accumulated content; with none, a DrawingElement collapses to 0
        // while other elements fall back to GetLeftBearing.
        if (autoHeight)
        {
            if (GetElement() is DrawingElement)
                height = accumulatedHeight > 0f ? accumulatedHeight : 0f;
            else
                height = accumulatedHeight > 0f ? accumulatedHeight : style.GetLeftBearing();
        }
        else
            height = style.GetLineGap();
        float width;
        // Automatic width never goes below GetXMin except for a LabelShape. Example: GetXMin 50
        // and accumulated width 30 give 50.
        if (autoWidth)
        {
            if (GetElement() is LabelShape)
                width = accumulatedWidth;
            else
                width = Math.Max(style.GetXMin(), accumulatedWidth);
        }
        else
            width = style.GetAdvanceWidth();
        return new SizeF(width, height);
    }
    internal void AddChild(LayoutBox9 child)
    {
        children.Add(child);
    }
    internal EnumNameParser.LayoutFlow GetElementKind()
    {
        return layoutFlow;
    }
    internal SettingsEntry GetAreaSettings()
    {
        return areaSettings;
    }
    internal void SetAreaSettings(SettingsEntry areaSettings)
    {
        this.areaSettings = areaSettings;
    }
    internal bool HasAlignedPageArea()
    {
        // Looks for a visible PageArea header sitting on the same row as the box before it, with
        // the same top and height within 0.01. The first child must be a StackLayoutBox without
        // settings; children of other types are skipped and do not update the comparison
        // rectangle.
        if (children.Count < 2)
            return false;
        StackLayoutBox first = children[0] as StackLayoutBox;
        if (first == null || first.GetAreaSettings() != null)
            return false;
        RectangleF prevRect = new RectangleF(first.GetPosition(), first.GetEffectiveSize());
        for (int i = 1; i < children.Count; i++)
        {
            StackLayoutBox current = children[i] as StackLayoutBox;
            if (current == null)
                continue;
            RectangleF curRect = new RectangleF(current.GetPosition(), current.GetEffectiveSize());
            SettingsEntry settings = current.GetAreaSettings();
            if (settings != null && settings.GetDefaultValue() == EnumNameParser.PageRegion.PageArea && settings.IsVisible() &&
                Math.Abs(curRect.Top - prevRect.Top) < 0.01f && Math.Abs(curRect.Height - prevRect.Height) < 0.01f)
            {
                return true;
            }
            prevRect = curRect;
        }
        return false;
    }
    internal override LayoutBox9[] Split(float height, ActionDescriptor descriptor)
    {
        return this.Split(height, descriptor, 0);
    }
    internal override LayoutBox9[] Split(float height, ActionDescriptor descriptor, int level)
    {
        bool isAligned = HasAlignedPageArea();
        SizeF size = GetEffectiveSize();
        // When the box fits the available height, overflowing by at most 0.01, null means no
        // split, unless an aligned page-area header still forces one.
        if (size.Height - height <= 0.01f)
        {
            if (!isAligned)
                return null;
        }
        // currentYPosition holds the cut, measured from this box's top.
        float currentYPosition = height;
        bool isFinish = false;
        SettingsEntry pendingSettings = null;
        Dictionary<int, LayoutBox9[]> splitBoxes = new Dictionary<int, LayoutBox9[]>();
        // Each pass scans children top-down; a pass that lowers the cut for an unsplittable child
        // clears isFinish so the scan restarts, since children above the new cut may now straddle
        // it.
        while (currentYPosition > 0f && !isFinish)
        {
            isFinish = true;
            for (int i = 0; i < children.Count; i++)
            {
                LayoutBox9 child = children[i];
                if (child.IsHidden())
                    continue;
                RectangleF rec = new RectangleF(child.GetPosition(), child.GetEffectiveSize());
                LayoutContainer2 container = child as LayoutContainer2;
                // Only children above the cut whose area settings are not yet enabled are checked
                // for page-area headers; enabling them means each is acted on once.
                if (rec.Top < currentYPosition &&
                    container != null &&
                    container.GetAreaSettings() != null &&
                    !container.GetAreaSettings().IsEnabled())
                {
                    if (!container.GetAreaSettings().IsEnabled() && !string.IsNullOrEmpty(container.GetAreaSettings().GetDescription()) &&
                        container.GetAreaSettings().GetDefaultValue() == EnumNameParser.PageRegion.PageArea &&
                        container.GetAreaSettings().IsVisible())
                    {
                        // The header is carried visible only when its description matches neither
                        // name.
                        if (container.GetAreaSettings().GetDescription() != StringDecoder2.GetString(1580711850) + descriptor.GetName5() &&
                            container.GetAreaSettings().GetDescription() != descriptor.GetName5())
                        {
                            if (!isAligned)
                            {
                                currentYPosition = rec.Top;
                            }
                            pendingSettings = container.GetAreaSettings();
                            container.GetAreaSettings().SetEnabled(true);
                            break;
                        }
                    }
                    // Any other visible PageArea header is handled the same way, except that the
                    // settings handed to the second part are hidden.
                    if (!container.GetAreaSettings().IsEnabled() && container.GetAreaSettings().GetDefaultValue() == EnumNameParser.PageRegion.PageArea &&
                        container.GetAreaSettings().IsVisible())
                    {
                        if (!isAligned)
                        {
                            currentYPosition = rec.Top;
                        }
                        pendingSettings = container.GetAreaSettings();
                        pendingSettings.SetVisible(false);
                        container.GetAreaSettings().SetEnabled(true);
                        // After either break isFinish is still true, so the search ends with the
                        // cut at the header's top, or unchanged when aligned.
                        break;
                    }
                }
                if (container != null && container.orientation == EnumNameParser.ClipArea.ContentArea)
                {
                    // The child is forced only when it or the next child straddles the original
                    // available height; the last child is forced without that test.
                    if (i + 1 < children.Count)
                    {
                        if (!(rec.Top < height) || !(rec.Bottom > height + 0.01f))
                        {
                            RectangleF nextRec = new RectangleF(children[i + 1].GetPosition(), children[i + 1].GetEffectiveSize());
                            if (!(nextRec.Top < height) || !(nextRec.Bottom > height + 0.01f))
                                continue;
                        }
                    }
                    // A null first half sends the whole child to the second container; a cut of 0
                    // ends the outer loop, and resetting orientation keeps this from repeating on
                    // a later Split.
                    LayoutBox9[] parts = new LayoutBox9[] { null, child };
                    splitBoxes[i] = parts;
                    currentYPosition = 0f;
                    container.orientation = EnumNameParser.ClipArea.None;
                }
                else if (rec.Top < currentYPosition && rec.Bottom > currentYPosition + 0.01f)
                {
                    if (child.CanHaveChildren())
                    {
                        // A splittable child is cut at the cut's offset within it; on success the
                        // cut moves to the bottom of the child's first part.
                        LayoutBox9[] parts = child.Split(currentYPosition - child.GetPosition().Y, descriptor, ++level);
                        if (parts != null)
                        {
                            splitBoxes[i] = parts;
                            currentYPosition = child.GetPosition().Y + parts[0].GetEffectiveSize().Height;
                            continue;
                        }
                    }
                    // Example: cut 100 and an unsplittable child spanning 80 to 130 move the cut
                    // to 80 and restart the scan.
                    currentYPosition = rec.Top;
                    isFinish = false;
                    break;
                }
            }
        }
        LayoutContainer2 firstPart = ElementFactory7.GetInstance().CreateContainer((IColorProfileHolder)GetElement());
        firstPart.alignment = alignment;
        LayoutContainer2 secondPart = ElementFactory7.GetInstance().CreateContainer((IColorProfileHolder)GetElement());
        secondPart.alignment = alignment;
        secondPart.orientation = orientation;
        for (int i = 0; i < children.Count; i++)
        {
            LayoutBox9 child = children[i];
            if (child.IsHidden())
                continue;

            RectangleF rec = new RectangleF(child.GetPosition(), child.GetEffectiveSize());
            // Children still straddling the final cut go to the first part, or their stored halves
            // are divided between both parts.
            if (rec.Top < currentYPosition && rec.Bottom > currentYPosition + 0.01f)
            {
                if (splitBoxes.ContainsKey(i))
                {
                    LayoutBox9[] parts = splitBoxes[i];
                    if (parts != null && parts.Length != 0)
                    {
                        firstPart.AddChild(parts[0]);
                        if (parts.Length > 1)
                        {
                            secondPart.AddChild(parts[1]);
                        }
                    }
                }
                else
                {
                    firstPart.AddChild(child);
                }
                continue;
            }
            if (splitBoxes.ContainsKey(i))
            {
                LayoutBox9[] parts = splitBoxes[i];
                if (parts != null && parts.Length != 0)
                {
                    // Stored splits keep a first half only when it has height; forced children
                    // have a null first half and go wholly to the second part.
                    if (parts[0] != null && parts[0].GetEffectiveSize().Height != 0f)
                    {
                        firstPart.AddChild(parts[0]);
                    }
                    if (parts.Length > 1)
                    {
                        secondPart.AddChild(parts[1]);
                    }
                }
                continue;
            }
            if (rec.Top < currentYPosition)
            {
                // Children above the cut stay in the first part; with an aligned header the cut
                // moves up to each such child's top.
                firstPart.AddChild(child);
                if (isAligned)
                {
                    currentYPosition = rec.Top;
                }
                continue;
            }
            // if page break is at the begin
            if (level == 0 && firstPart.children.Count == 0)
            {
                firstPart.AddChild(child);
                continue;
            }
            // Remaining children move up by the cut, so their positions become relative to the
            // second part.
            child.SetPosition(new PointF(child.GetPosition().X, child.GetPosition().Y - currentYPosition));
            secondPart.AddChild(child);
        }
        firstPart.SetPosition(GetPosition());
        float fHeight = currentYPosition;
        // A cut of 0 from a forced child makes the first part as tall as its lowest child bottom;
        // example: bottoms 40 and 65 give 65.
        if (firstPart.children.Count != 0 && currentYPosition.Equals(0f))
        {
            float f1 = 0f;
            foreach (LayoutBox9 child in firstPart.children)
            {
                f1 = Math.Max(f1, child.GetPosition().Y + child.GetEffectiveSize().Height);
            }
            fHeight = f1;
        }
        firstPart.SetSize(new SizeF(GetEffectiveSize().Width, fHeight));
        firstPart.sizesAreCached = true;
        float height2 = 0f;
        // Outside StackedLayoutBox2 the second part is at least the sum of its children's heights.
        // Example: own height 300, children 180 and 150, first height 120 give max(300, 330) - 120
        // = 210.
        if (!(this is StackedLayoutBox2))
        {
            foreach (LayoutBox9 child in secondPart.children)
            {
                height2 += child.GetEffectiveSize().Height;
            }
        }
        // A non-empty second part starts at the ReadTolerance offset, which requires spacing; an
        // empty one starts at 0.
        secondPart.SetPosition(new PointF(GetPosition().X, secondPart.children.Count == 0 ? 0f : spacing.ReadTolerance()));
        secondPart.SetSize(new SizeF(GetEffectiveSize().Width, Math.Max(GetEffectiveSize().Height, height2) - fHeight));
        secondPart.sizesAreCached = true;
        // Settings captured during the search go to the second part, so the header is carried to
        // the next piece.
        secondPart.SetAreaSettings(pendingSettings);
        return new LayoutBox9[] { firstPart, secondPart };
    }
    internal void Visit(RunTracker tracker)
    {
        tracker.AddEntry(this);
    }
    internal void ResetState()
    {
    }
    internal override bool CanHaveChildren()
    {
        // Default alignment allows splitting; otherwise only a TopBottom drawing element with at
        // least one splittable child does.
        if (alignment == 0)
            return true;
        DrawingElement parent = GetElement() as DrawingElement;
        if (parent == null || parent.GetColorProfile() != EnumNameParser.LayoutFlow.TopBottom)
            return false;
        foreach (LayoutBox9 child in children)
        {
            if (child.CanHaveChildren())
                return true;
        }
        return false;
    }
}
