/// <summary>
/// A RangeSeries in which every index shares one width. GetCellWidth returns that width for indices
/// IsHeaderRow accepts, and 0 otherwise. SetCellWidth accepts a value only when it matches the
/// stored width and the index is one below GetRowCount(), one above GetColumnCount(), or already
/// accepted. Extend then moves rangeStart or rangeEnd to that index, and GetCells writes the two
/// bounds and the width.
/// </summary>
internal sealed class ConstantRange : RangeSeries {
    private double width;
    public ConstantRange(int first, int last, double width) : base(first, last) {
        this.width = width;
    }
    public override double GetCellWidth(int index) {
        if (IsHeaderRow(index)) {
            return width;
        }
        return 0d;
    }
    public override bool SetCellWidth(int index, double value) {
        // Refused unless IsWithinTolerance accepts the new value against the stored width at 0.1,
        // since one number must describe every index.
        if (!CommonHelpers.IsWithinTolerance(width, value, 0.1)) {
            return false;
        }
        // The index is compared as a double with the same 0.1 tolerance, so only the neighbouring
        // integer below the start qualifies.
        if (CommonHelpers.IsWithinTolerance((double)(GetRowCount() - 1), index, 0.1)) {
            return true;
        }
        if (CommonHelpers.IsWithinTolerance((double)(GetColumnCount() + 1), index, 0.1) || IsHeaderRow(index)) {
            return true;
        }
        return false;
    }
    public override IStreamObject[] GetCells() {
        IStreamObject[] cells = new IStreamObject[3];
        cells[0] = PdfObjectFactory.CreateNumber(GetRowCount());
        cells[1] = PdfObjectFactory.CreateNumber(GetColumnCount());
        cells[2] = PdfObjectFactory.CreateRealNumber(width);
        return cells;
    }
    protected override void Extend(int index, double value) {
        // Only an index next to an end moves that end; any other index leaves the range unchanged.
        if (GetRowCount() - 1 == index) {
            rangeStart = index;
        }
        if (GetColumnCount() + 1 == index) {
            rangeEnd = index;
        }
    }
}
