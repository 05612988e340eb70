/*
 * Creates a GridMetrics for the given bounds and chart element and exposes it as Surface; Dispose
 * only drops that reference, so Surface is null afterwards.
 */
using System;
using System.Diagnostics;
using System.Drawing;

internal sealed class SurfaceHolder : IDisposable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal GridMetrics Surface;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ChartType2 chartType;

	internal SurfaceHolder(Rectangle bounds, ChartElement element)
	{
		chartType = element.GetChartKind();
		Surface = new GridMetrics(bounds, element);
	}

	public void Dispose()
	{
		Surface = null;
	}
}
