/// <summary>
/// Records a row count and two spans read from the cursor, in an order set by leadingFirst, and
/// reports its cell count as rows times trailing span.
/// </summary>
internal abstract class TiledBitmapBase : IndexedShape {
    protected readonly int RowCount;
    protected readonly int LeadingSpan;
    protected readonly int TrailingSpan;
    public TiledBitmapBase(ValueKind6 kind, ValueKind4 valueKind, Cursor2 cursor, FormulaValue2 formula, int rowCount, bool leadingFirst) : base(kind, valueKind, cursor, formula) {
        RowCount = rowCount;
        if (leadingFirst) {
            LeadingSpan = cursor.mob();
            TrailingSpan = cursor.moc();
        } else {
            LeadingSpan = cursor.moc();
            TrailingSpan = cursor.mob();
        }
    }
    public override void Reset() {
        buns.lpd();
        atek = 0;
        atel = -1;
        // The value 384 sets bits 128 and 256 of vsb and keeps its other bits.
        vsb |= 384;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int GetCellCount() {
        // For example, 3 rows with a trailing span of 4 give 12 cells.
        return RowCount * TrailingSpan;
    }
}
