/*
 * Keeps order, position, depth, caption and label for one PivotField.
 */
using Aspose.Cells.Pivot;

internal sealed class PivotFieldFilterState
{
    [FieldFlag]
    internal PivotField source;

    internal short order;

    internal int position;

    internal int depth;

    internal string caption;

    internal string label;

    internal PivotFieldFilterState(PivotField c)
    {
        this.source = c;
        // Order starts at 32765, and position and depth start at zero.
        this.order = 32765;
    }

    /// <summary>
    /// Copies everything except source, so the target keeps its own field.
    /// </summary>
    internal void CopyFrom(PivotFieldFilterState c)
    {
        this.order = c.order;
        this.position = c.position;
        this.depth = c.depth;
        this.caption = c.caption;
        this.label = c.label;
    }
}
