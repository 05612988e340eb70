/*
 * Records, for one data field of a pivot table being rendered, which fields and item lists serve
 * as its row side and column side, and which grand-total flag applies. By default these mirror the
 * table's rows and columns. For some show-values-as modes, the constructor swaps them through
 * SwapAxes, depending on the mode and on which axis holds the base field.
 */
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells.Pivot;

sealed class PivotDataFieldInfo
{
    internal Hashtable FieldItems;

    internal PivotField DataField;

    internal PivotFieldCollection RowSideFields;

    internal PivotFieldCollection ColumnSideFields;

    /// <summary>
    /// Shares the renderer's list instances instead of copying them.
    /// </summary>
    internal List<PivotItemPath> RowItems;

    internal List<PivotItemPath> ColumnItems;

    internal bool ShowColumnTotals;

    internal int DataFieldIndex;

    /// <summary>
    /// Set only for the difference, percentage-of, running-total, parent-total and rank modes; null
    /// for every other mode.
    /// </summary>
    internal PivotField BaseField;

    internal PivotDataFieldInfo(int dataFieldIndex, PivotTableRenderer renderer)
    {
        this.DataFieldIndex = dataFieldIndex;
        this.FieldItems = new Hashtable();
        this.DataField = renderer.table.DataFields[dataFieldIndex];
        this.RowSideFields = renderer.table.RowFields;
        this.ColumnSideFields = renderer.table.ColumnFields;
        this.RowItems = renderer.rowEntries;
        this.ColumnItems = renderer.columnEntries;
        this.ShowColumnTotals = renderer.table.ShowColumnGrandTotals;
        // Difference, percentage and running-total modes swap when the base field is a column
        // field, rank modes swap when it is a row field, and the two column-percentage modes
        // always swap. Every other mode keeps the table's orientation.
        switch (this.DataField.ShowValuesSetting.ShowValuesAs)
        {
            case PivotShowValuesAsType.DifferenceFrom:
            case PivotShowValuesAsType.PercentageOf:
            case PivotShowValuesAsType.PercentageDifferenceFrom:
            case PivotShowValuesAsType.RunningTotalIn:
            case PivotShowValuesAsType.PercentageOfParentTotal:
            case PivotShowValuesAsType.PercentageOfRunningTotalIn:
                this.BaseField = renderer.table.BaseFields[this.DataField.ShowValuesSetting.BaseFieldIndex];
                if (this.BaseField.cgkp == PivotFieldType.Column)
                {
                    this.SwapAxes(renderer);
                }
                break;
            case PivotShowValuesAsType.RankSmallestToLargest:
            case PivotShowValuesAsType.RankLargestToSmallest:
                this.BaseField = renderer.table.BaseFields[this.DataField.ShowValuesSetting.BaseFieldIndex];
                if (this.BaseField.cgkp == PivotFieldType.Row)
                {
                    this.SwapAxes(renderer);
                }
                break;
            case PivotShowValuesAsType.PercentageOfColumn:
            case PivotShowValuesAsType.PercentageOfParentColumnTotal:
                this.SwapAxes(renderer);
                break;
        }
    }

    private void SwapAxes(PivotTableRenderer renderer)
    {
        this.RowSideFields = renderer.table.ColumnFields;
        this.ColumnSideFields = renderer.table.RowFields;
        this.RowItems = renderer.columnEntries;
        this.ColumnItems = renderer.rowEntries;
        // After the swap, the table's row grand-total setting governs what this object calls
        // column totals.
        this.ShowColumnTotals = renderer.table.ShowRowGrandTotals;
    }
}
