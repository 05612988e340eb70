/// <summary>
/// Presents one row of a wrapped cursor, chosen by row, as a one-row cursor whose index runs over
/// the wrapped cursor's columns. Element reads are forwarded to that fixed row, and range and
/// layout changes rebuild the view around a new wrapped cursor.
/// </summary>
internal sealed class ExternSheetRef : ForwardingWrapper2 {
    private readonly int row;
    internal ExternSheetRef(ValueKind6 layout, ValueKind4 order, Cursor2 span, int row) : base(span) {
        this.row = row;
    }
    protected override Cursor2 WrapResult(Cursor2 area, bool sheet) {
        return new ExternSheetRef(Layout(), Order(), area, row);
    }
    /// <summary>
    /// Row queries answer as if there were a single row 0, while counts and indexes come from the
    /// wrapped cursor's columns.
    /// </summary>
    public override int Rows() {
        return 1;
    }
    public override int Count() {
        return wrapped.Columns();
    }
    public override int CurrentRow() {
        return 0;
    }
    public override int LinearIndex() {
        return wrapped.CurrentColumn();
    }
    public override int LastRow() {
        return 0;
    }
    public override int FirstRow() {
        return 0;
    }
    public override int LastIndex() {
        return wrapped.LastColumn();
    }
    public override int FirstIndex() {
        return wrapped.FirstColumn();
    }
    /// <summary>
    /// rowIndex is ignored, and reads always use the stored row.
    /// </summary>
    public override FormulaValue2 GetElement(int rowIndex, int column) {
        return wrapped.GetElement(row, column);
    }
    public override bool HasIndex(int i) {
        return wrapped.HasElement(row, i) && wrapped.CurrentRow() == row;
    }
    public override bool HasElement(int rowIndex, int column) {
        return HasIndex(column);
    }
    /// <summary>
    /// Clears bit 128 of layoutFlags (-129 is ~128), so the next MoveNext starts over.
    /// </summary>
    public override void Reset() {
        layoutFlags &= -129;
        wrapped.Reset();
    }
    /// <summary>
    /// Bit 128 marks that iteration has started. The first call only checks that column 0 of the
    /// row exists, later calls advance the wrapped cursor, and both stop once the wrapped cursor's
    /// current row is not row.
    /// </summary>
    public override bool MoveNext() {
        if ((layoutFlags & 128) != 0) {
            return wrapped.MoveNext() && wrapped.CurrentRow() == row;
        }
        layoutFlags |= 128;
        return wrapped.HasElement(row, 0) && wrapped.CurrentRow() == row;
    }
    public override FormulaValue2 CurrentElement() {
        return wrapped.CurrentElement();
    }
    public override Cursor2 Row(int index) {
        return this;
    }
    public override Cursor2 RowRangeWith(int rowIndex, int first, int last, ValueKind6 layout, ValueKind4 order) {
        // A range covering all columns needs no new view.
        if (first == 0 && last == wrapped.Columns()) {
            return this;
        }
        return new ExternSheetRef(Layout(), Order(), wrapped.RowRange(rowIndex, first, last), row);
    }
    public override Cursor2 Column(int index) {
        return new ArrayReference(wrapped.GetElement(row, index), Layout(), Order(), IsContiguous());
    }
    public override Cursor2 ColumnRangeWith(int index, int first, int last, ValueKind6 layout, ValueKind4 order) {
        return new ArrayReference(wrapped.GetElement(row, index), Layout(), Order(), IsContiguous());
    }
    public override Cursor2 AsRowMajor() {
        return new ColumnIterator(Layout(), Order(), wrapped.AsRowMajor(), row);
    }
    public override Cursor2 AsColumnMajor() {
        // Row indexes are mirrored for the new layout: with 5 rows, row 1 becomes 5 − 1 − 1 = 3.
        return new ExternSheetRef(Layout(), Order(), wrapped.AsColumnMajor(), wrapped.Rows() - row - 1);
    }
}
