/*
 * Single-method contract that supplies a MetricsData instance on request.
 */
#pragma warning disable 1591
internal interface IMetricsProvider4
{
	MetricsData GetMetrics();
}
