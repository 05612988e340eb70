/*
 * Recomputes results for the sheet context when its metrics are an OpenType font: it builds a
 * calculation state, applies it to the context, then passes the state's results and codes to cell
 * processing.
 */
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;

internal sealed class ApplyChangesCommand : RangeCalculator {
    public override void Reset() {
        IFontHost host = sheetContext.flle.GetMetrics();
        OpenTypeFont font = host.GetMetrics() as OpenTypeFont;
        // Metrics of any other type end the reset with the context left unchanged.
        if (font == null) { return; }
        RangeCalculator.CalculationState state = RangeCalculator.BuildState(host, font, sheetContext);
        RangeCalculator.ApplyResults(state, sheetContext);
        ProcessCells(sheetContext.flle.bvqv().gxsq(), state.Results, state.Codes, host as BoundElement);
    }
    private void UpdateRange(char value, ref char min, ref char max) {
        // Widens min and max to cover value; with min 'b', max 'x' and value 'a', only min becomes
        // 'a'.
        if (min > value) { min = value; }
        if (max < value) { max = value; }
    }
    private void StoreResource(FontResource font, string key, IStreamObject value) {
        if (font.GetResourceDict().ContainsKey(key)) { font.GetResourceDict().AddChild(key, value); return; }
        font.GetResourceDict().SetChild(key, value);
    }
}
