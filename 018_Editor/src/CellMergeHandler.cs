/*
 * Binds one table cell of a slide row and records which other cells it merges with. The
 * constructor takes the row and span data from its arguments, then derives merge targets from the
 * row and column spans. BindText applies fill to the matching cell of the row and binds the
 * shape's first child element as that cell's text. ApplyTableFormat sets the header or footer flag
 * from the row's layout and merges the cell with each target.
 */
using System.Collections.Generic;
using Aspose.Slides;

internal sealed class CellMergeHandler : ShapeFactoryBase, ISlideTextBinder {
    private readonly TableRowBinder row;
    private readonly List<ListAccumulator<int, int>> merges;
    private int cellIndex;
    public CellMergeHandler(ShapeBase2 shape, NodeWrapper node, int index) : base(shape, node) {
        merges = new List<ListAccumulator<int, int>>();
        row = shape as TableRowBinder;
        spannedCell = node as SpannedCell;
        SetCellIndex(index);
        // Must run after row, spannedCell and the index are set, since it reads all three.
        CollectMerges();
    }
    internal int CellIndex() {
        return cellIndex;
    }
    private void SetCellIndex(int index) {
        cellIndex = index;
    }
    internal int RowIndex() {
        return row.BindCells();
    }
    public void BindText(ISlideComponent component, ITextFrame textFrame = null) {
        ICell cell = ((IRow)component)[CellIndex()];
        FillApplier.ApplyFill(cell.CellFormat.FillFormat, this);
        Element3 content = GetShape().FirstElementChild() as Element3;
        if (content != null) {
            new TextFrameShapeAdapter(this, content).BindText(cell, null);
        }
    }
    internal void ApplyTableFormat(ISlideComponent component) {
        ITable table = ((IRow)component)[CellIndex()].Table;
        TableBuilder.RowRole role = row.GetLayout();
        switch (role) {
            case TableBuilder.RowRole.Header:
                table.FirstRow = true;
                break;
            case TableBuilder.RowRole.Footer:
                table.LastRow = true;
                break;
        }
        for (int i = 0; i < merges.Count; i++) {
            ListAccumulator<int, int> merge = merges[i];
            // The ITable indexer takes the column first and the row second, so the cell itself
            // sits at (CellIndex, RowIndex); each target pair is read back with Second() as the
            // column and First() as the row, and merging is done with splitting disabled.
            table.MergeCells(table[CellIndex(), RowIndex()], table[merge.Second(), merge.First()], false);
        }
    }
    internal void RegisterWith() {
        row.AccumulateWidth(this);
    }
    private void CollectMerges() {
        // A span of 1 adds nothing. Example: a cell at row 2, column 1 with row span 3 and column
        // span 2 gets targets (3,1), (4,1) and (2,2).
        for (int rowSpan = spannedCell.GetRowSpan(), i = 1; i < rowSpan; i++) {
            merges.Add(PairFactory.CreatePair<int, int>(RowIndex() + i, CellIndex()));
        }
        for (int columnSpan = spannedCell.GetColumnSpan(), i = 1; i < columnSpan; i++) {
            merges.Add(PairFactory.CreatePair<int, int>(RowIndex(), CellIndex() + i));
        }
    }
}
