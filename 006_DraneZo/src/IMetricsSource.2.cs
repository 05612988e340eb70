internal interface IMetricsSource
{
    /// <summary>
    /// Nothing here says whether each call builds new metrics.
    /// </summary>
    ymg GetMetrics();
}
