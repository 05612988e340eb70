/*
 * Wraps a drawable element as a layout box with a stored position and size, both seeded in the
 * constructor from the element's metrics and preferred size. GetSize returns the stored size,
 * while GetEffectiveSize goes through the virtual ComputeSize so subclasses can override it. The
 * base Split returns the box itself as both halves.
 */
using System;
using System.Drawing;

internal class LayoutBox9 {
    private readonly IDrawableSurface element;

    private PointF position = PointF.Empty;

    private SizeF size = SizeF.Empty;

    public LayoutBox9(IDrawableSurface element) {
        this.element = element;

        IGlyphMetrics metrics = GetElement();
        // Ascent becomes X and descent becomes Y of the starting position. The element is read
        // through its metrics and style interfaces, which IDrawableSurface converts to implicitly.
        position = new PointF(metrics.GetAscent(), metrics.GetDescent());

        IHasStyle style = GetElement();
        size = style.GetPreferredSize();
    }

    public bool IsHidden() {
        AttributeRule rule = ((ElementBase8)element).FindItem(StringDecoder2.GetString(1581033310));
        // A missing rule counts as visible, while both Hidden and Inactive count as hidden. The
        // element must be an ElementBase8, or the cast throws.
        return rule != null && ((EnumNameParser.ElementVisibility)rule.GetValue() == EnumNameParser.ElementVisibility.Hidden || (EnumNameParser.ElementVisibility)rule.GetValue() == EnumNameParser.ElementVisibility.Inactive);
    }

    internal IDrawableSurface GetElement() {
        return element;
    }

    internal PointF GetPosition() {
        return position;
    }

    internal void SetPosition(PointF position) {
        this.position = position;
    }

    internal EnumNameParser.AnchorPosition GetBoundingBox() {
        IDrawableSurface surface = GetElement();
        if (surface == null)
            throw new ArgumentException();

        return surface.GetTransform();
    }

    protected virtual SizeF ComputeSize() {
        return size;
    }

    internal SizeF GetSize() {
        return size;
    }

    internal SizeF GetEffectiveSize() {
        return ComputeSize();
    }

    internal void SetSize(SizeF size) {
        this.size = size;
    }

    internal virtual bool CanHaveChildren() {
        return false;
    }

    internal virtual LayoutBox9[] Split(float offset, ActionDescriptor action) {
        return new LayoutBox9[] {this, this};
    }

    internal virtual LayoutBox9[] Split(float offset, ActionDescriptor action, int mode) {
        return new LayoutBox9[] {this, this};
    }
}
