/*
 * Record of kind 3 bound to one cell of a CellFormulaBinder. FormatText ignores its arguments and
 * inserts the cell's legacy name into a string-table format. WriteTo applies the cell value with
 * -1 only while the metrics report visible.
 */
using System;

internal sealed class CollectionMessage: RecordBase {
    
    private CellFormulaBinder binder;
    
    private int cellId;
    
    public CollectionMessage(CellFormulaBinder binder, int cellId): 
            base(3) {
        this.binder = binder;
        this.cellId = cellId;
    }
    
    public override string FormatText(params string[] arguments) {
        return String.Format(StringTable.GetString2(-231418418), this.binder.GetLegacyCellName(this.cellId));
    }
    
    public override void WriteTo(LayoutMetrics2 metrics) {
        if (!metrics.GetIsVisible()) {
            return;
        }
        this.binder.ApplyCellValue(this.cellId, -1, metrics);
    }
}
