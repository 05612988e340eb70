/*
 * Lays out visible children in a vertical stack, each below the previous one at a shared left
 * offset. The widest child sets the width, and the summed heights set the height.
 */
using System;
using System.Drawing;

internal sealed class StackedLayoutBox2 : LayoutContainer2
{
    protected float offset;

    internal override void ApplyLayout()
    {
        LayoutBox9 child = default(LayoutBox9);
        offset = 0f;
        if (spacing != null)
        {
            // The offset is a field, so it is reset at the start of each layout pass.
            offset += spacing.bgza();
        }

        // Nested containers lay themselves out first, so their effective size is final before it
        // is measured.
        foreach (LayoutBox9 layoutChild in children)
        {
            child = layoutChild;
            if (child.IsHidden())
            {
                continue;
            }

            if (child is LayoutContainer2 container)
            {
                container.ApplyLayout();
            }

            accumulatedWidth = Math.Max(child.GetEffectiveSize().Width, accumulatedWidth);
            // X comes from bgyy and Y from the running offset, which starts at bgza. Heights of 20
            // and 30 with a start of 5 place the children at 5 and 25 and give a height of 55.
            child.SetPosition(new PointF(spacing != null ? spacing.bgyy() : 0f, offset));
            offset += child.GetEffectiveSize().Height;
        }

        accumulatedHeight = offset;
        AccumulateMargins();
    }
}
