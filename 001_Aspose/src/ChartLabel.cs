/*
 * Wraps a diagram element as a chart label's content and resolves which data point supplies its
 * formatting.
 */
using System.Drawing;

internal sealed class ChartLabel : ChartLabelBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal RectangleF Bounds2;

    internal ChartLabel(ChartContext2 context, object source, ElementKind2 kind)
    {
        this.Content = new DiagramElement(context, source, kind);
    }

    internal DiagramElement GetShapeNode()
    {
        return (DiagramElement)this.Content;
    }

    /// <summary>
    /// Checks the content's aofo result: a ChartSeries is used directly, a ChartBuilder yields its
    /// chart's bynd value, and anything else gives null.
    /// </summary>
    protected override DataPoint GetFormatOptions()
    {
        DataPoint result = null;
        if (this.Content.aofo() is ChartSeries)
        {
            result = (ChartSeries)this.Content.aofo();
        }
        else if (this.Content.aofo() is ChartBuilder)
        {
            result = ((ChartBuilder)this.Content.aofo()).GetChart().bynd();
        }

        return result;
    }
}
