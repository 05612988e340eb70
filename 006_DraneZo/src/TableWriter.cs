/// <summary>
/// Writes a table as pipe-delimited text. Opening a table saves the environment's buffer and pushes
/// a Table scope. Closing it measures the collected cells, restores that buffer, writes the first
/// line, a dashed separator and each row, then pops the scope. The other overrides tell the
/// surrounding layout which line breaks go around tables and containers.
/// </summary>
internal sealed class TableWriter : RuleBase2
{
    /// <summary>
    /// The environment buffer captured when the table opens, restored in CanRestore before any
    /// table text is written.
    /// </summary>
    private System.Text.StringBuilder savedBuffer;

    public override bool __n5e86a54b6ddd527ddee0fec7(Element6 element, ScopeContext2 context)
    {
        // The Table scope pushed here is popped at the end of CanRestore, so the two calls must
        // stay paired.
        context.GetBuffer().ehvr();
        this.savedBuffer = context.GetEnvironment().GetBuffer();
        context.PushScope(AccessLevel.Table);
        context.GetEnvironment().WriteText(context, string.Empty);
        return false;
    }

    public override bool CanRestore(Element6 element, ScopeContext2 context)
    {
        // The column count is the larger of the first line's cell count (ehvj) and the longest row
        // in ehvk.
        int columnCount = context.GetBuffer().ehvj.Count;
        foreach (System.Collections.Generic.List<System.Text.StringBuilder> row in context.GetBuffer().ehvk)
        {
            columnCount = System.Math.Max(columnCount, row.Count);
        }

        int[] widths = new int[columnCount];
        for (int i = 0; i < columnCount; i++)
        {
            // Every width starts at 1, so a column that is empty on every line still gets a
            // one-space cell and three dashes.
            widths[i] = 1;
        }

        for (int j = 0; j < context.GetBuffer().ehvj.Count; j++)
        {
            widths[j] = System.Math.Max(widths[j], context.GetBuffer().ehvj[j].Length);
        }

        using (System.Collections.Generic.IEnumerator<System.Collections.Generic.List<System.Text.StringBuilder>> enumerator = context.GetBuffer().ehvk.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                System.Collections.Generic.List<System.Text.StringBuilder> current = enumerator.Current;
                for (int k = 0; k < current.Count; k++)
                {
                    // Each width becomes the longest cell in its column, so padding is never
                    // negative; for example, "Name" and "Bob" give width 4.
                    widths[k] = System.Math.Max(widths[k], current[k].Length);
                }
            }
        }

        context.GetEnvironment().SetBuffer(this.savedBuffer);
        for (int l = 0; l < columnCount; l++)
        {
            context.GetEnvironment().WriteText(context, "| ");
            // A line with fewer cells than columnCount is filled with blank cells of full width.
            if (context.GetBuffer().ehvj.Count > l)
            {
                context.GetEnvironment().WriteText(context, context.GetBuffer().ehvj[l].ToString());
                this.WritePadding(context, widths[l] - context.GetBuffer().ehvj[l].ToString().Length);
            }
            else
            {
                this.WritePadding(context, widths[l]);
            }

            context.GetEnvironment().WriteText(context, " ");
        }

        context.GetEnvironment().WriteText(context, "|");
        context.SetFlagE(true);
        // The last label value is switched to the next scope's value for this single write and
        // then restored; the same switch comes before each row.
        ValueKind5 savedLabel = context.GetLastLabelValue();
        context.SetLastLabelValue(context.GetNextScope().GetLastLabelValue());
        context.GetEnvironment().WriteText(context, "|");
        context.SetLastLabelValue(savedLabel);
        for (int m = 0; m < columnCount; m++)
        {
            context.GetEnvironment().WriteText(context, "|");
            // Each separator segment has width plus 2 dashes, matching the "| " prefix and
            // trailing space of a cell, so width 4 gives 6 dashes.
            context.GetEnvironment().WriteText(context, new string('-', widths[m] + 2));
        }

        context.GetEnvironment().WriteText(context, "|");
        foreach (System.Collections.Generic.List<System.Text.StringBuilder> item in context.GetBuffer().ehvk)
        {
            ValueKind5 rowLabel = context.GetLastLabelValue();
            context.SetLastLabelValue(context.GetNextScope().GetLastLabelValue());
            context.GetEnvironment().WriteText(context, "|");
            context.SetLastLabelValue(rowLabel);
            for (int n = 0; n < columnCount; n++)
            {
                context.GetEnvironment().WriteText(context, "| ");
                if (item.Count > n)
                {
                    context.GetEnvironment().WriteText(context, item[n].ToString());
                    // For example, "Bob" in a width-4 column is written as "| Bob  ": one pad
                    // space plus the trailing space.
                    this.WritePadding(context, widths[n] - item[n].ToString().Length);
                    context.GetEnvironment().WriteText(context, " ");
                }
                else
                {
                    this.WritePadding(context, widths[n]);
                    context.GetEnvironment().WriteText(context, " ");
                }
            }

            context.GetEnvironment().WriteText(context, "|");
        }

        context.PopScope();
        return false;
    }

    private void WritePadding(ScopeContext2 context, int count)
    {
        TextBuffer2 environment = context.GetEnvironment();
        environment.WriteText(context, new string(' ', count));
    }

    public override CheckResult ClassifyTarget(ScopeContext2 context)
    {
        // A blank line goes before the table when the previous scope is a leaf or another table;
        // otherwise a single new line is used.
        if (context.GetPreviousScope() != null && (context.GetPreviousScope().GetResolver().IsLeaf() || (context.GetPreviousScope().GetResolver().GetFlags() & NodeFlags.Table) == NodeFlags.Table))
        {
            return CheckResult.BlankLine;
        }

        return CheckResult.NewLine;
    }

    public override CheckResult ClassifyPair(ScopeContext2 left, ScopeContext2 right)
    {
        return CheckResult.NewLine;
    }

    public override NodeFlags GetFlags()
    {
        return NodeFlags.Table;
    }

    public override ValueKind5 Mode()
    {
        return ValueKind5.Block;
    }

    public override CheckResult ClassifyLeftFlag(ScopeContext2 left, ScopeContext2 right)
    {
        // A container on the right gets a blank line here but only a new line from the method
        // below; anything else gets None from both.
        if ((right.GetResolver().GetFlags() & NodeFlags.Container) == NodeFlags.Container)
        {
            return CheckResult.BlankLine;
        }

        return CheckResult.None;
    }

    public override CheckResult __nafe6bf81469b5a5c393999cf(ScopeContext2 left, ScopeContext2 right)
    {
        if ((right.GetResolver().GetFlags() & NodeFlags.Container) == NodeFlags.Container)
        {
            return CheckResult.NewLine;
        }

        return CheckResult.None;
    }
}
