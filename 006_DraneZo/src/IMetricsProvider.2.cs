using System.Drawing.Drawing2D;

/// <summary>
/// Compared with IDisposableMetrics, GetLayoutInfo has a different return type and this interface
/// is not disposable.
/// </summary>
internal interface IMetricsProvider : reg
{
    aaoz GetLayoutInfo();

    double[] GetWidths();
}
