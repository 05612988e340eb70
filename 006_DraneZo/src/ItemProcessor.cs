/*
 * Layout step that, after ApplyUntilStable, places each RenderQueue row on the page, records rows
 * the matcher knows in the header handler, rejects any other row, then renders each ShapeSequence
 * among the child rows.
 */
using System;

internal sealed class ItemProcessor : PageLayoutBase2
{
    private ItemMatcher matcher;

    internal ItemProcessor(PageState2 tableApi) : base(tableApi)
    {
        matcher = WrapperFactory2.CreateWrapper(tableApi);
    }

    protected override bool EvaluateCondition(
        LayoutRow rows,
        SortedItems headerHandler)
    {
        RenderQueue formInfo;
        ShapeSequence footerInfo;

        var changed = true;
        PageLayoutBase2.ApplyUntilStable(rows, headerHandler);

        foreach (GridCursor row in rows)
        {
            // Rows the handler already holds are skipped, so none is placed or appended twice.
            if (headerHandler.Contains(row))
            {
                continue;
            }

            formInfo = row.GetCurrent() as RenderQueue;
            if (formInfo != null)
            {
                AddToPage(formInfo);
                continue;
            }

            // A row that is neither a RenderQueue nor known to the matcher ends the pass with an
            // exception.
            if (!matcher.ContainsNode(row.GetCurrent()))
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1580670644));
            }

            headerHandler.Append(row);
        }

        // A null child list means there are no bands to render.
        if (rows.GetChildList() != null)
        {
            foreach (GridCursor row in rows.GetChildList())
            {
                footerInfo = row.GetCurrent() as ShapeSequence;
                if (footerInfo != null)
                {
                    RenderBand(footerInfo);
                }
            }
        }

        // Never set to false here, so this override always reports a change.
        return changed;
    }

    private void AddToPage(RenderQueue formInfo)
    {
        pageState.GetPage().AddChild(new CompositeVisitor(formInfo));
    }
}
