/// <summary>
/// Per-cell layout record whose public fields describe a cell's span, style, hyperlink and
/// grouping, plus two lazily computed values taken from the sheet it was built against. Only the
/// FormulaRenderer constructor sets renderer and planner, which GetTotalWeight and GetEndIndex
/// need; the RowCollector constructor leaves them null.
/// </summary>
internal sealed class CellContext
{
    internal Cell Cell;

    internal int StartIndex;

    internal int RowSpan = 1;

    internal int ColumnSpan = 1;

    internal bool IsActive = true;

    internal int Index = -1;

    internal Cell2 Style;

    internal CellHyperlink Annotation;

    internal bool IsSpanned;

    internal bool IsArray;

    internal bool IsShared;

    internal bool IsVolatile;

    internal int ParentIndex = -1;

    internal System.Collections.ArrayList Children;

    internal BorderFormat LeftBound;

    internal BorderFormat RightBound;

    private FormulaRenderer renderer;

    private PageBreakPlanner planner;

    private RowCollector collector;

    private SheetCellFactory cellFactory;

    private int cachedEndIndex = -1;

    private double cachedTotalWeight = -1.0;

    internal string Label;

    internal CellContext(FormulaRenderer renderer)
    {
        this.renderer = renderer;
        planner = renderer.GetSheet();
    }

    internal CellContext(RowCollector collector)
    {
        this.collector = collector;
        cellFactory = collector.GetScope();
    }

    internal bool IsMultiCell()
    {
        // A StartIndex of 0, any child list, or a span over one column each make the cell count as
        // multi-cell.
        if (StartIndex == 0 || Children != null || ColumnSpan > 1)
        {
            return true;
        }
        return false;
    }

    internal bool IsEmpty()
    {
        if (Style == null)
        {
            return true;
        }
        string formula = Style.GetFormulaRaw();
        if (Style.GetRawFormatCode() <= 0 && (formula == null || formula.Length == 0))
        {
            return true;
        }
        return false;
    }

    internal bool HasAnnotation()
    {
        if (Annotation != null || Label != null)
        {
            return true;
        }
        return false;
    }

    internal double GetTotalWeight()
    {
        // A negative value means not yet computed, and once cached the sum is not refreshed if
        // RowSpan changes later. The sum starts at the renderer's start index, not at StartIndex,
        // and adds one row height for each spanned row.
        if (cachedTotalWeight < 0.0)
        {
            cachedTotalWeight = 0.0;
            int end = renderer.GetStartIndex() + RowSpan;
            for (int i = renderer.GetStartIndex(); i < end; i++)
            {
                cachedTotalWeight += planner.aff().CellTable().GetRowHeightPoints(i);
            }
        }
        return cachedTotalWeight;
    }

    internal int GetEndIndex()
    {
        if (cachedEndIndex < 0)
        {
            // This value is cached the same way, with -1 marking it as not yet computed.
            cachedEndIndex = planner.SumSizes(StartIndex, StartIndex + RowSpan);
        }
        return cachedEndIndex;
    }
}
