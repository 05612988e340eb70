/*
 * Holds a pattern LayoutBox, a fill Color, a thickness, and left, top and width values stored in
 * the int fields left, top and right through UnitConverter4. The constructor first builds a
 * BoundStyle context named by GetDefaultName under the given parent, then creates the pattern from
 * that context.
 */
using System.Drawing;

internal sealed class StyleHolder {

    private ParentContext styleSource;
    private LayoutBox pattern;
    private Color fillColor;
    private int thickness;
    internal int left;
    internal int top;
    internal int right;

    public StyleHolder(ParentContext parent) {
        // styleSource must be set first, because the LayoutBox constructor receives it through
        // GetStyleSource().
        styleSource = new StyleHolder.BoundStyle(this, parent);
        pattern = new LayoutBox(GetStyleSource());
    }

    public LayoutBox Pattern() {
        return pattern;
    }

    public void SetPattern(LayoutBox value) {
        pattern = value;
    }

    public Color FillColor() {
        return fillColor;
    }

    public void SetFillColor(Color value) {
        fillColor = value;
    }

    public int Thickness() {
        return thickness;
    }

    public void SetThickness(int value) {
        thickness = value;
    }

    /// <summary>
    /// The width is stored in the field named right and converted with fuu in both directions, as
    /// Left is.
    /// </summary>
    public double Width() {
        return UnitConverter4.fuu(right);
    }

    public void SetWidth(double value) {
        right = UnitConverter4.fuu(value);
    }

    public double Left() {
        return UnitConverter4.fuu(left);
    }

    public void SetLeft(double value) {
        left = UnitConverter4.fuu(value);
    }

    /// <summary>
    /// Top is read through fva but stored through fuv, unlike Left and Width.
    /// </summary>
    public double Top() {
        return UnitConverter4.fva(top);
    }

    public void SetTop(double value) {
        top = UnitConverter4.fuv(value);
    }

    internal bool IsHidden() {
        return false;
    }

    internal ParentContext GetStyleSource() {
        return styleSource;
    }

    internal string GetDefaultName() {
        return StringTable.GetString2(-231283133);
    }

    internal sealed class BoundStyle : ParentContext {

        private StyleHolder owner;

        internal BoundStyle(StyleHolder holder, ParentContext parent)
            : base(holder.GetDefaultName(), parent) {
            owner = holder;
        }

        internal BoundStyle(StyleHolder holder)
            : this(holder, (ParentContext)null) {
        }
    }
}
