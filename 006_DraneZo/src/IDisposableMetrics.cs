using System;

/// <summary>
/// Because it extends IDisposable, owners should dispose it when finished.
/// </summary>
internal interface IDisposableMetrics : txb, IDisposable
{
    IRenderSurface GetLayoutInfo();

    double[] GetWidths();
}
