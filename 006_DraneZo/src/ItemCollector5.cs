/*
 * Collects rows into the lists of the FormulaCompiler context and, when the session tracks labels,
 * balances label markers. OnReorder pushes or pops labels as markers arrive and counts closings
 * that match nothing. ShouldContinue then closes labels still open, logs both counts and stops
 * when anything was unbalanced. Each cast assumes GetContext is a FormulaCompiler.
 */
using System.Collections.Generic;

internal class ItemCollector5 : FlowAdjuster
{
    protected override void OnAfterEnd()
    {
        ((FormulaCompiler)GetContext()).MaybeAddLabel(true);
    }

    private void AppendChildren(List<ResourceBase2> target, ContainerOperator container)
    {
        if (target == null)
        {
            GetSession().ReportError(StringDecoder2.GetString(1579587279));
        }

        target.AddRange(container.GetChildren());
    }

    protected override bool HasRowList()
    {
        return GetContext().GetPendingLabels() != null || ((FormulaCompiler)GetContext()).GetNodes() != null;
    }

    protected override void AppendRow(ResourceBase2 row)
    {
        // Rows other than TextDataElement go straight to the pending labels; a TextDataElement row
        // is unpacked into its children and then disposed.
        if (row.GetCategory() != NodeKind13.TextDataElement)
        {
            GetContext().GetPendingLabels().Add(row);
            return;
        }

        ContainerOperator container = (ContainerOperator)row;
        if (container.GetIsExpanded())
        {
            // Expanded containers feed the compiler's node list, and collapsed ones feed the
            // pending labels.
            AppendChildren(((FormulaCompiler)GetContext()).GetNodes(), container);
        }
        else
        {
            AppendChildren(GetContext().GetPendingLabels(), container);
        }

        row.Dispose();
    }

    protected override void OnReorder(List<ResourceBase2> items, int index)
    {
        if (!GetSession().IsLabelTrackingEnabled())
        {
            return;
        }

        PixelFormat2 marker = (PixelFormat2)items[index];
        FormulaCompiler compiler = (FormulaCompiler)GetContext();
        // Low-bit-depth markers open a label; other markers close the top label when it equals
        // their padded bit depth.
        if (!marker.IsHighBitDepth())
        {
            compiler.PushLabel(marker.Label);
            return;
        }

        if (compiler.PeekLabel() == marker.GetPaddedBitDepth())
        {
            compiler.PopLabel();
            return;
        }

        // A closing marker that matches no open label adds 1 to the pending count and is replaced
        // in place by an exact LeadingSpacing for its target.
        compiler.SetPendingCount(compiler.GetPendingCount() + 1);
        items.RemoveAt(index);
        items.Insert(index, new LeadingSpacing(marker.Target, SpacingStyle.Exact));
    }

    protected override void Flush()
    {
        base.Flush();
    }

    protected override bool ShouldContinue(List<ResourceBase2> items)
    {
        if (!GetSession().IsLabelTrackingEnabled())
        {
            return true;
        }

        FormulaCompiler compiler = (FormulaCompiler)GetContext();
        // PeekLabel returning 0 means no label is open; each label still open gets a closing
        // marker appended and adds 10000 to the pending count.
        if (compiler.PeekLabel() != 0)
        {
            do
            {
                items.Add(new PixelFormat2(0, compiler.PeekLabel()));
                compiler.SetPendingCount(compiler.GetPendingCount() + 10000);
                compiler.PopLabel();
            }
            while (compiler.PeekLabel() != 0);
        }

        if (compiler.GetPendingCount() > 0)
        {
            // The count holds two tallies, unclosed labels in the ten-thousands and unmatched
            // closings below, so 20003 logs 2 and 3.
            GetSession().GetLog().NewEntry().Append(StringDecoder2.GetString(1579584192)).AppendNumber(compiler.GetPendingCount() / 10000).AppendText(StringDecoder2.GetString(1579584225))
                .AppendNumber(compiler.GetPendingCount() % 10000)
                .AppendText(StringDecoder2.GetString(1579584240));
            // Resets the count and returns false, so processing stops after the report.
            compiler.SetPendingCount(0);
            return false;
        }

        compiler.PopLabel();
        if (compiler.GetLabels().Count > 0)
        {
            GetSession().ReportError(StringDecoder2.GetString(1579587289));
        }

        return true;
    }
}
