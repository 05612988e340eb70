using System;

/// <summary>
/// Positions the items of a line group; full justification is the default.
/// </summary>
internal sealed class TextLineAligner
{
    private readonly LayoutSettings layout;

    private TextAlignment4 alignment = TextAlignment4.FullyJustified;

    internal TextLineAligner(LayoutSettings settings)
    {
        ValidationHelpers.ThrowIfNull(settings, StringDecoder2.GetString(1580698838));
        layout = settings;
    }

    internal void Align(LayoutGroup group)
    {
        ValidationHelpers.ThrowIfNull(group, StringDecoder2.GetString(1579504800));
        // An alignment outside the four handled values throws.
        switch (alignment)
        {
        default:
            throw new ArgumentException(StringDecoder2.GetString(1579504822) +
                                        alignment);

        case TextAlignment4.Center:
            AlignCenter(group);
            return;

        case TextAlignment4.FullyJustified:
            Justify(group);
            return;

        case TextAlignment4.LeftJustified:
            AlignLeft(group);
            return;

        case TextAlignment4.RightJustified:
            AlignRight(group);
            return;
        }
    }

    /// <summary>
    /// Moves to the left edge first, then shifts by the gap between the right content edge (bleed
    /// plus sidebar width) and the group's right side.
    /// </summary>
    private void AlignRight(LayoutGroup group)
    {
        AlignToLeftEdge(group);
        var offset = layout.GetBleed() + layout.GetSidebarWidth() - group.MeasureAt(LayoutUtils.BoundaryKind.Right);
        group.ExtractMatching(offset);
    }

    private void AlignLeft(LayoutGroup group)
    {
        AlignToLeftEdge(group);
    }

    private void AlignCenter(LayoutGroup group)
    {
        AlignToLeftEdge(group);
        // Shift is half the unused width, never negative. Example: sidebar 100, content 60 gives
        // 20.
        var list = group.ExtractMatching(Math.Max((layout.GetSidebarWidth() -
                                                   group.GetContentWidth()) /
                                                  2f,
            0f));
        if (list.Count > 0)
        {
            // Items returned by the shift are moved so their right side meets the right content
            // edge.
            LayoutUtils.MoveRight(list,
                layout.GetBleed() + layout.GetSidebarWidth() -
                LayoutUtils.GetBoundary(list, LayoutUtils.BoundaryKind.Right));
        }
    }

    private void AlignToLeftEdge(LayoutGroup group)
    {
        // Absolute distance from the bleed, so the group is always shifted left, even when it sits
        // left of the bleed.
        var offset = Math.Abs(group.MeasureAt(LayoutUtils.BoundaryKind.Left) - layout.GetBleed());
        if (offset > 0f)
        {
            group.ExtractMatching(0f - offset);
        }
    }

    private static bool IsNoOp(ParseResult item)
    {
        if (item is NoOpStyleHandler)
        {
            return true;
        }

        return item.GetInner() is NoOpStyleHandler;
    }

    /// <summary>
    /// With one or no visible items, or no free space, nothing changes.
    /// </summary>
    private static void Justify(LayoutGroup group)
    {
        var visibleCount = group.CountVisibleItems();
        if (visibleCount <= 1)
        {
            return;
        }

        var remaining = group.GetRemainingWidth();
        // Free space split across the gaps. Example: weight 100, remaining 70, 4 items gives a gap
        // of 10.
        var gap = (group.GetWeight() - remaining) / (visibleCount - 1);
        if (gap <= 0f)
        {
            return;
        }

        // Leading no-op items are skipped so spacing starts at the first real item.
        var start = IsNoOp(group.GetItems()[0]) ? 1 : 0;
        while (start < group.GetItems().Count && IsNoOp(group.GetItems()[start]))
        {
            start++;
        }

        for (var i = start + 1; i < group.GetItemCount(); i++)
        {
            // Each later item gets the gap times its distance from the start item.
            var size = gap * (i - start);
            group.SetItemSize(i, size);
        }
    }

    internal TextAlignment4 GetJustification()
    {
        return alignment;
    }

    internal void SetJustification(TextAlignment4 value)
    {
        ValidationHelpers.ThrowIfNull(value, StringDecoder2.GetString(1580437470));
        alignment = value;
    }

    internal bool IsFullyJustified()
    {
        return GetJustification() == TextAlignment4.FullyJustified;
    }
}
