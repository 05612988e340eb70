/// <summary>
/// Renders a table as padded text lines. BeginTable saves the writer's current buffer and pushes a
/// Table state. WriteTable must follow: it restores that buffer, sizes columns from the header list
/// ezin and the row lists ezio, writes the header, a dash separator and each row, then pops the
/// state. GetAcceptance and the compare overrides decide nesting: the table needs a suitable
/// parent, and it takes TableRow children.
/// </summary>
internal sealed class TableRenderer : CommandBase5 {
    private System.Text.StringBuilder savedBuffer;
    public override bool BeginTable(Element6 element, EmitContext context) {
        context.GetOptions().eziv();
        // WriteTable restores this buffer first, so BeginTable and WriteTable must be paired on
        // the same instance.
        savedBuffer = context.GetPool().ampr();
        context.PushState(GroupKind.Table);
        context.GetPool().ampx(context, string.Empty);
        return false;
    }
    public override bool WriteTable(Element6 element, EmitContext context) {
        context.GetPool().amps(savedBuffer);
        int[] widths;
        int column, cell;
        // The column count is the largest of the header count and every row's length, so ragged
        // rows still produce full-width lines.
        int columnCount = context.GetOptions().ezin.Count;
        int headerIndex, cellIndex, separatorIndex;
        foreach (System.Collections.Generic.List<System.Text.StringBuilder> row in context.GetOptions().ezio) {
            columnCount = System.Math.Max(columnCount, row.Count);
        }
        widths = new int[columnCount];
        // Every width starts at 1 and grows to the longest header or cell. Example: headers Id and
        // Name with one row 1, Alice, x give 3 columns of widths 2, 5 and 1.
        for (int index = 0; index < widths.Length; index++) {
            widths[index] = 1;
        }
        for (headerIndex = 0; headerIndex < context.GetOptions().ezin.Count; headerIndex++) {
            widths[headerIndex] = System.Math.Max(widths[headerIndex], context.GetOptions().ezin[headerIndex].Length);
        }
        foreach (System.Collections.Generic.List<System.Text.StringBuilder> row in context.GetOptions().ezio) {
            for (cellIndex = 0; cellIndex < row.Count; cellIndex++) {
                widths[cellIndex] = System.Math.Max(widths[cellIndex], row[cellIndex].Length);
            }
        }
        // In the header line, each column gets an opening piece, then the header or nothing, then
        // padding up to the width, then a closing piece. A missing header becomes all padding.
        for (column = 0; column < columnCount; column++) {
            context.GetPool().ampx(context, StringTable5.Lookup(-845096581));
            if (context.GetOptions().ezin.Count > column) {
                context.GetPool().ampx(context, context.GetOptions().ezin[column].ToString());
                WritePadding(context, widths[column] - context.GetOptions().ezin[column].ToString().Length);
            } else {
                WritePadding(context, widths[column]);
            }
            context.GetPool().ampx(context, StringTable5.Lookup(-844756260));
        }
        context.GetPool().ampx(context, StringTable5.Lookup(-844871914));
        context.SetIsMarked(true);
        // The max mark is swapped for the next context's while this piece is written, then put
        // back. Each data row repeats the same swap.
        MarkValue savedMark = context.GetMaxMark();
        context.SetMaxMark(context.GetNext().GetMaxMark());
        context.GetPool().ampx(context, StringTable5.Lookup(-844702103));
        context.SetMaxMark(savedMark);
        for (separatorIndex = 0; separatorIndex < columnCount; separatorIndex++) {
            context.GetPool().ampx(context, StringTable5.Lookup(-844871914));
            // Each separator cell is the width plus 2 dashes, so widths 2, 5 and 1 give 4, 7 and 3
            // dashes.
            context.GetPool().ampx(context, new string('-', widths[separatorIndex] + 2));
        }
        context.GetPool().ampx(context, StringTable5.Lookup(-844871914));
        foreach (System.Collections.Generic.List<System.Text.StringBuilder> row in context.GetOptions().ezio) {
            MarkValue rowMark = context.GetMaxMark();
            context.SetMaxMark(context.GetNext().GetMaxMark());
            context.GetPool().ampx(context, StringTable5.Lookup(-844702103));
            context.SetMaxMark(rowMark);
            for (cell = 0; cell < columnCount; cell++) {
                context.GetPool().ampx(context, StringTable5.Lookup(-845096581));
                // Rows shorter than columnCount get blank padded cells for the remaining columns.
                if (row.Count > cell) {
                    context.GetPool().ampx(context, row[cell].ToString());
                    WritePadding(context, widths[cell] - row[cell].ToString().Length);
                    context.GetPool().ampx(context, StringTable5.Lookup(-844756260));
                } else {
                    WritePadding(context, widths[cell]);
                    context.GetPool().ampx(context, StringTable5.Lookup(-844756260));
                }
            }
            context.GetPool().ampx(context, StringTable5.Lookup(-844871914));
        }
        // Ends the Table state that BeginTable pushed.
        context.PopAndRelease();
        return false;
    }
    /// <summary>
    /// count is never negative here, because each width is at least the length it pads.
    /// </summary>
    private void WritePadding(EmitContext context, int count) {
        IOutputWriter writer = context.GetPool();
        writer.ampx(context, new string(' ', count));
    }
    /// <summary>
    /// Without a parent the table is denied. A parent whose target returns true is accepted at
    /// once. Otherwise the parent's target must carry the Table flag.
    /// </summary>
    public override CompareResult GetAcceptance(EmitContext context) {
        if (context.GetParent() == null) {
            return CompareResult.Deny;
        }
        if (context.GetParent().GetTarget().__n002ea1b40424ad136dd8dff0()) {
            return CompareResult.Allow;
        }
        if ((context.GetParent().GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.Table) != NodeFlags.Table) {
            return CompareResult.Deny;
        }
        return CompareResult.Allow;
    }
    public override CompareResult __nd0159486ec6ab4fadabc71af(EmitContext context, EmitContext other) {
        return CompareResult.Deny;
    }
    public override NodeFlags __nddeb90ce4190b80e476a3602() {
        return NodeFlags.Table;
    }
    public override MarkValue __n54f9f9ddc6f96e31bbbce876() {
        return MarkValue.Block;
    }
    /// <summary>
    /// Children whose target carries TableRow are allowed, and all others get None.
    /// </summary>
    public override CompareResult __nedb3161b0a9bd5f86c176a42(EmitContext context, EmitContext other) {
        if ((other.GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.TableRow) != NodeFlags.TableRow) {
            return CompareResult.None;
        }
        return CompareResult.Allow;
    }
    /// <summary>
    /// The same TableRow test gives Deny here, and None otherwise.
    /// </summary>
    public override CompareResult CanRemoveBit(EmitContext context, EmitContext other) {
        if ((other.GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.TableRow) != NodeFlags.TableRow) {
            return CompareResult.None;
        }
        return CompareResult.Deny;
    }
}
