/*
 * Wraps a ChartLabelElement as chart label content and finds the DataPoint that supplies its
 * formatting.
 */
using System.Diagnostics;
using System.Drawing;

internal sealed class DataLabel3 : ChartLabelBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool isHighlighted;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal PointF position = PointF.Empty;

	internal DataLabel3(ChartTitle title, object owner, ElementKind2 kind)
	{
		this.Content = new ChartLabelElement(title, owner, kind, (BrushKind)16);
	}

	internal ChartLabelElement GetShape2()
	{
		return (ChartLabelElement)(this.Content);
	}

	/// <summary>
	/// A ChartSeriesNode from Content.aofo() is used directly, a ChartElement3 is followed through
	/// GetSource().opb(), and any other object yields null.
	/// </summary>
	protected override DataPoint GetFormatOptions()
	{
		DataPoint term = null;
		if (this.Content.aofo() is ChartSeriesNode)
		{
			term = (ChartSeriesNode)(this.Content.aofo());
		}
		else if (this.Content.aofo() is ChartElement3)
		{
			term = ((ChartElement3)(this.Content.aofo())).GetSource().opb();
		}
		return term;
	}
}
