/// <summary>
/// Pairs a chart point's X, Y and bounds with its source cell value and empty-cell setting.
/// GetPlotValue turns that cell into the number or gap the chart plots, and CompareTo orders points
/// by Y only.
/// </summary>
internal sealed class PlotPoint : System.IComparable
{
    private PlotPoint() {
    }

    public PlotPoint(Aspose.Cells.Charts.PlotEmptyCellsType emptyCellsType, CellValue2 cell) {
        x = 0f;
        y = 0f;
        this.emptyCellsType = emptyCellsType;
        this.cell = cell;
    }

    public float GetX() {
        return x;
    }

    public void SetX(float value) {
        x = value;
    }

    public float GetY() {
        return y;
    }

    public void SetY(float value) {
        y = value;
    }

    public CellValue2 GetCell() {
        return cell;
    }

    public void SetCell(CellValue2 value) {
        cell = value;
    }

    public Aspose.Cells.Charts.PlotEmptyCellsType GetEmptyCellsType() {
        return emptyCellsType;
    }

    public void SetEmptyCellsType(Aspose.Cells.Charts.PlotEmptyCellsType value) {
        emptyCellsType = value;
    }

    public bool IsErrorValue() {
        // True only for an error cell whose text equals the StringTable entry that GetPlotValue
        // also treats as a gap.
        if (cell != null && cell.bqvg == Aspose.Cells.CellValueType.IsError && cell.bqvf.ToString() == StringTable.xjd(-301372023)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A null cell gives null. Strings plot as 0, the matching error as null and other errors as 0.
    /// An empty cell plots as 0 only when emptyCellsType is Zero and as null otherwise. Any other
    /// type passes its value through unchanged.
    /// </summary>
    public object GetPlotValue() {
        object result = null;
        if (cell != null) {
            if (cell.bqvg == Aspose.Cells.CellValueType.IsString) {
                result = 0d;
            } else if (cell.bqvg == Aspose.Cells.CellValueType.IsError) {
                if (cell.bqvf.ToString() == StringTable.xjd(-301372023)) {
                    result = null;
                } else {
                    result = 0d;
                }
            } else if (cell.bqvg == Aspose.Cells.CellValueType.IsNull) {
                if (emptyCellsType == Aspose.Cells.Charts.PlotEmptyCellsType.Zero) {
                    result = 0d;
                } else {
                    result = null;
                }
            } else {
                result = cell.bqvf;
            }
        }
        return result;
    }

    public System.Drawing.RectangleF GetBounds() {
        return bounds;
    }

    public void SetBounds(System.Drawing.RectangleF value) {
        bounds = value;
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private float x;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private float y;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private CellValue2 cell;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Aspose.Cells.Charts.PlotEmptyCellsType emptyCellsType;

    /// <summary>
    /// Stays RectangleF.Empty until SetBounds is called.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private System.Drawing.RectangleF bounds = System.Drawing.RectangleF.Empty;

    /// <summary>
    /// Compares by Y alone, so points with equal Y compare as 0 whatever their X. If either Y is
    /// NaN, none of the tests holds and the result stays 0.
    /// </summary>
    public int CompareTo(object obj) {
        PlotPoint other = obj as PlotPoint;
        int result = 0;
        if (GetY() > other.GetY()) {
            result = 1;
        }
        if (GetY() == other.GetY()) {
            result = 0;
        }
        if (GetY() < other.GetY()) {
            result = -1;
        }
        return result;
    }
}
