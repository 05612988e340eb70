/// <summary>
/// Stacks child elements vertically with a fixed gap between them. The height adds the gap once for
/// each adjacent pair. ApplyMode and GetChildren pass a color to each child, and that cast needs
/// every child to be a TextLine4.
/// </summary>
internal sealed class StackedLayoutBox : LayoutContainer {
    protected float gap;
    public StackedLayoutBox(float outerSpacing, Orientation2 orientation, float itemGap, TableBuilder2 builder) : base(outerSpacing, orientation, builder) {
        gap = itemGap;
    }

    public void ApplyStyle(string text) {
        // Each line that the painter breaks the text into is added in order through the AddChild
        // override below.
        foreach (TextLine4 line in styleSet.GetPainter().BreakLines(text, this)) {
            AddChild(line);
        }
    }

    public override float GetOuterHeight() {
        if (GetCount() > 0) {
            // For example, three children with gap 4 add 8 to the base height. An empty box
            // reports 0 whatever the base says.
            return base.GetOuterHeight() + ((GetCount() - 1) * gap);
        }

        return 0f;
    }

    public override DrawableElement AddChild(DrawableElement child) {
        DrawableElement added = base.AddChild(child);
        global::System.Drawing.SizeF size = added.GetSize();
        // After the base container places the new element, it is moved vertically by its own
        // height.
        added.MoveVertical(size.Height);
        return added;
    }

    public override LayoutContainer Clone() {
        // Copies only the settings, location and owner. Children are not copied.
        StackedLayoutBox copy = new StackedLayoutBox(spacing, GetPadding(), gap, styleSet);
        copy.SetLocation2(GetLocation());
        copy.SetOwner(GetOwner());
        return copy;
    }

    protected override float GetItemHeight(DrawableElement item) {
        // Every item's height includes one gap, including the last item.
        return item.GetSize().Height + gap;
    }

    public void ApplyMode(ColorValue9 color) {
        foreach (DrawableElement item in this) {
            ((TextLine4)item).SetParent(color);
        }
    }

    public override Node5[] GetChildren() {
        // Children are recolored only when there is an owner and its back color is not
        // transparent.
        if (GetOwner() != null && GetOwner().BackColor != ColorValue9.Transparent) {
            foreach (DrawableElement item in this) {
                ((TextLine4)item).SetParent(GetOwner().BackColor);
            }
        }

        return base.GetChildren();
    }
}
