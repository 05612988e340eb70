/*
 * Builds one CellMerger child for each item of the context, in item order. Every item must report
 * index value 2 and must be a RunLayout; the first item that fails either test stops the build
 * with an InvalidOperationException whose message includes the context name.
 */
using System;

#nullable disable

internal sealed class NarStepBuilder : ContextualLookup
{
    protected override void EnsureChildren()
    {
        RunLayout layout = null;
        // The array is sized to the item count before the loop, so a throw partway through leaves
        // the later slots null.
        Children = new IBoundsCheck[Context.GetItems().Count];
        for (int i = 0; i < Context.GetItems().Count; i++)
        {
            if (Context.GetItems()[i].GetIndexValue() == 2)
            {
                RunLayout candidate = Context.GetItems()[i] as RunLayout;
                if (candidate != null)
                {
                    layout = candidate;
                }
                else
                {
                    throw new InvalidOperationException(string.Format("xhm.gddh(1580479960)", Context.GetName()));
                }
                // Each child is built from the item just checked, since layout was set on this
                // same pass.
                Children[i] = new CellMerger(layout, Context);
            }
            else
            {
                // Reached for any item whose index value is not 2; the message also carries that
                // value.
                throw new InvalidOperationException(string.Format("xhm.gddh(1580479884)", Context.GetName(), Context.GetItems()[i].GetIndexValue()));
            }
        }
    }
}
