/// <summary>
/// Splits an area into equal-width FlowLayout columns and draws content column by column, moving on
/// while the drawing state still reports visible content. Layout must run before any other member,
/// because it creates the column array that every other member reads. The current column index only
/// moves forward, so later Draw, SetWidth and SetHeight calls act on the column reached so far.
/// </summary>
internal sealed class ColumnLayout2 : IGeometryMeasure
{
    private readonly IDocumentContext2 context;
    private System.Drawing.RectangleF bounds;
    private FlowLayout[] columns;
    private int currentIndex;

    public ColumnLayout2(IDocumentContext2 context) {
        this.context = context;
    }

    public void Layout(RunContext runContext, System.Drawing.RectangleF area) {
        this.bounds = runContext.Log().Transform(area);
        int count = runContext.Depth();
        // A depth of zero still yields one column, so the width calculation below never divides by
        // zero.
        if (count == 0)
            count = 1;
        double spacing = runContext.Retries();
        // Columns share the width left after the gaps. For example, a 300-wide area with 3 columns
        // and spacing 15 gives (300 - 30) / 3 = 90 per column, at X offsets 0, 105 and 210.
        double width = (this.bounds.Width - spacing * (count - 1)) / count;
        this.columns = new FlowLayout[count];
        for (int index = 0; index < count; ++index)
        {
            FlowLayout column = new FlowLayout();
            column.SetSizeX(this.bounds.Height);
            column.SetScaleX(width);
            column.SetScaleY(this.bounds.X + (width + spacing) * index);
            column.SetScale(this.bounds.Y);
            this.columns[index] = column;
        }
    }

    public void Draw(IDrawingState state, IMetricCalculator metrics) {
        if (this.CurrentColumn() == null)
            return;
        this.CurrentColumn().Draw(state, metrics);
        // While content is still visible, the finished column is clipped and the same state
        // continues in the next column. Recursion stops at the last column even if content remains
        // visible.
        if (state.IsVisible() && this.currentIndex < this.columns.Length - 1)
        {
            this.CurrentColumn().SetClip(state);
            ++this.currentIndex;
            this.Draw(state, metrics);
        }
    }

    public void SetWidth(double value) {
        if (this.CurrentColumn() == null)
            return;
        this.CurrentColumn().SetOriginX(value);
    }

    public void SetHeight(double value) {
        if (this.CurrentColumn() == null)
            return;
        this.CurrentColumn().SetOriginY(value);
    }

    public double GetMaxScale() {
        double max = 0.0;
        foreach (FlowLayout column in this.columns)
        {
            // Starts from 0, so the result is 0 when no column has a positive scale.
            if (max < column.GetScale())
                max = column.GetScale();
        }
        return max;
    }

    public double GetOriginY() {
        return this.columns[0].GetOriginY();
    }

    public double GetHeight() {
        return this.columns[0].GetOriginX();
    }

    public FlowLayout[] GetColumns() {
        return this.columns;
    }

    private FlowLayout CurrentColumn() {
        return this.currentIndex < this.columns.Length ? this.columns[this.currentIndex] : null;
    }
}
