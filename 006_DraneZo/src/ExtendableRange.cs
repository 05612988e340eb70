/// <summary>
/// A RangeSeries holding one width per index, starting at first and covering as many indices as the
/// values list holds. The widths list is indexed relative to GetRowCount(). For that reason Extend
/// inserts at the front when the start moves down and appends when the end moves up, keeping list
/// positions aligned with indices. GetCells writes the start number followed by a number array of
/// all widths, created in the stored context.
/// </summary>
internal sealed class ExtendableRange : RangeSeries {
    private readonly DocumentContext context;
    private readonly System.Collections.Generic.List<double> widths = new System.Collections.Generic.List<double>();
    public ExtendableRange(int first, IMutableNodeList values) : base(first, first + values.GetCount() - 1) {
        for (int i = 0; i < values.GetCount(); i++) {
            widths.Add(values[i].GetSm().DoubleValue());
        }
        // The source list is kept as the DocumentContext later used to create the output number
        // array.
        context = values;
    }
    public override double GetCellWidth(int index) {
        if (IsHeaderRow(index)) {
            // Indices are offset by GetRowCount(); e.g. GetRowCount() 5 and index 7 read
            // widths[2].
            return widths[index - GetRowCount()];
        }
        return 0d;
    }
    /// <summary>
    /// Unlike ConstantRange, any width is accepted here; only the index decides, because each index
    /// stores its own width.
    /// </summary>
    public override bool SetCellWidth(int index, double width) {
        if (GetRowCount() - 1 == index || GetColumnCount() + 1 == index) {
            return true;
        }
        if (IsHeaderRow(index)) {
            return true;
        }
        return false;
    }
    public override IStreamObject[] GetCells() {
        INumericValue first = PdfObjectFactory.CreateNumber(GetRowCount());
        IMutableNodeList array = PdfObjectFactory.CreateNumberArray(context, widths.ToArray());
        return new IStreamObject[]{first, array};
    }
    protected override void Extend(int index, double width) {
        if (GetRowCount() - 1 == index) {
            rangeStart = index;
            widths.Insert(0, width);
        }
        if (GetColumnCount() + 1 == index) {
            rangeEnd = index;
            widths.Add(width);
        }
    }
}
