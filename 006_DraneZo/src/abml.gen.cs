/*
 * Builds and sizes a wrapper node around an element layout's context for row arrangements.
 * CreateWrapper attaches a TableLayout as the layout's owner. When the layout has entries, it also
 * creates a kind-1 wrapper node holding the context as its only child and copies the context's
 * horizontal and vertical values into it. ApplyRowLayout creates that owner on demand, sums
 * numeric sizes of two entry groups and writes the totals plus spacing to the node's Front and
 * Host. It finally copies the node's Delta and Gap back into the context.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed partial class TableLayout : LayoutHandler
{
    private IPropertySet node;

    internal IPropertySet GetNode()
    {
        return node;
    }

    private void SetNode(IPropertySet value)
    {
        node = value;
    }

    public static void CreateWrapper(ElementLayout2 layout, ResponsiveLayout responsive, TextLayoutEngine3 engine)
    {
        TableLayout tableLayout = new TableLayout(layout);
        // An enabled TableLayout returns here before the owner is set, which leaves GetOwner null
        // and makes ApplyRowLayout return.
        if (tableLayout.IsEnabled())
        {
            return;
        }

        IPropertySet context = layout.GetContext();
        // The owner is attached before the entry check, so a layout with no entries in either
        // group still gets an owner whose node stays null.
        layout.SetOwner(tableLayout);
        if (layout.GetEntries(0).Length == 0)
        {
            if (layout.GetEntries(1).Length == 0)
            {
                return;
            }
        }

        IPropertySet wrapper = ElementFactory10.ConvertToKind((NodeKind8)1, context, new ElementNode5.ChildList(new IPropertySet[1] { context }), engine.GetOptions());
        wrapper.Vector2Value().SetFlag(ElementNode5.StyleKeys.ffka);
        FilterLengthExtensions.ApplyNodeBounds(wrapper, responsive);
        tableLayout.SetNode(wrapper);
        tableLayout.GetNode().Horizontal(layout.GetContext().Horizontal());
        tableLayout.GetNode().Vertical(layout.GetContext().__nd5cdef89743329e16fdd38af());
    }

    public static void ApplyRowLayout(ElementLayout2 layout, ResponsiveLayout responsive, int threshold, bool skipFront, TextLayoutEngine3 engine)
    {
        TableLayout tableLayout = layout.GetOwner();
        if (tableLayout == null)
        {
            CreateWrapper(layout, responsive, engine);
            tableLayout = layout.GetOwner();
        }

        if (tableLayout == null)
        {
            return;
        }

        if (tableLayout.GetNode() == null)
        {
            return;
        }

        // When the responsive anchor is Width, the threshold filters group 0 and group 1 is
        // filtered with 0. Otherwise the two roles swap.
        bool flag = responsive.__nced7b8021811d62a9f188038().ewrt() == AnchorFlags.Width;
        List<StyledRun> list = layout.GetEntriesAboveThreshold(0, flag ? threshold : 0);
        List<StyledRun> list2 = layout.GetEntriesAboveThreshold(1, flag ? 0 : threshold);
        // Each sum stays Inherit when no entry yields a numeric or percent value, which skips
        // every later use of it. For example, values 10, 20 and 30 sum to 60.
        CssValue firstSum = CssValue.Inherit;
        IEnumerable<CssValue> firstValues = (from f in list
                                             select f.GetFormat().fqza(false)).Where((CssValue z) => z.IsNumericOrPercent());
        if (firstValues.Any())
        {
            firstSum = (CssValue)firstValues.Sum((CssValue z) => (float)z);
        }

        CssValue secondSum = CssValue.Inherit;
        IEnumerable<CssValue> secondValues = (from id in list2
                                              select id.GetFormat().fqza(false)).Where((CssValue q) => q.IsNumericOrPercent());
        if (secondValues.Any())
        {
            secondSum = (CssValue)secondValues.Sum((CssValue q) => (float)q);
        }

        // With more than one entry, the last entry's weight is added once, so 60 plus a weight of
        // 5 gives 65.
        if (list.Count > 1 && firstSum.IsNumericOrPercent())
        {
            firstSum += (CssValue)list.Last().GetWeight();
        }

        if (list2.Count > 1 && secondSum.IsNumericOrPercent())
        {
            secondSum += (CssValue)list2.Last().GetWeight();
        }

        bool flag2 = responsive.Style().dyaa() == (Alignment7)1;
        CssValue value;
        if (flag)
        {
            if (!skipFront)
            {
                if (secondSum.IsNumericOrPercent())
                {
                    // Spacing adds one step per pair of neighbours: three entries with ProxyScale
                    // 2 add (3 - 1) × 2 = 4 to the sum.
                    tableLayout.GetNode().Front(secondSum + (CssValue)((list2.Count - 1) * responsive.ProxyScale()));
                }

                // Alignment value 1 takes the tertiary value from the last entry, and any other
                // alignment takes it from the first.
                StyledRun frontRun = (flag2 ? list2.Last() : list2.First());
                value = frontRun.GetTertiary();
                if (!value.IsZero())
                {
                    tableLayout.GetNode().Horizontal(frontRun.GetTertiary());
                }
            }

            if (firstSum.IsNumericOrPercent())
            {
                tableLayout.GetNode().Host(firstSum + (CssValue)((list.Count - 1) * responsive.__n643b12d2f760e5dcffed094c()));
            }

            // First needs at least one entry in the group, because LINQ throws on an empty list.
            StyledRun firstRun = list.First();
            value = firstRun.GetQuaternary();
            if (!value.IsZero())
            {
                tableLayout.GetNode().Vertical(firstRun.GetQuaternary());
            }
        }
        else
        {
            if (secondSum.IsNumericOrPercent())
            {
                tableLayout.GetNode().Host(secondSum + (CssValue)((list2.Count - 1) * responsive.ProxyScale()));
            }

            StyledRun firstRun = list2.First();
            value = firstRun.GetQuaternary();
            if (!value.IsZero())
            {
                tableLayout.GetNode().Vertical(firstRun.GetQuaternary());
            }

            if (!skipFront)
            {
                if (firstSum.IsNumericOrPercent())
                {
                    tableLayout.GetNode().Front(firstSum + (CssValue)((list.Count - 1) * responsive.__n643b12d2f760e5dcffed094c()));
                }

                StyledRun frontRun = (flag2 ? list.Last() : list.First());
                value = frontRun.GetTertiary();
                if (!value.IsZero())
                {
                    tableLayout.GetNode().Horizontal(frontRun.GetTertiary());
                }
            }
        }

        // The node is read after both branches have run, so a horizontal value set here or copied
        // in CreateWrapper decides this step.
        value = tableLayout.GetNode().Horizontal();
        if (!value.IsZero() && !skipFront)
        {
            layout.GetContext().Horizontal(tableLayout.GetNode().Delta());
        }

        value = tableLayout.GetNode().__nd5cdef89743329e16fdd38af();
        if (!value.IsZero())
        {
            layout.GetContext().Vertical(tableLayout.GetNode().Gap());
        }
    }
}
