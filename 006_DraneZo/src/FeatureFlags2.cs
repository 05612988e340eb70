/*
 * Holds two independent switches, tracing and metrics, set in the constructor through the same
 * setters used later, plus two public mutable lists, Tags and Codes, that start empty.
 */
#nullable enable

internal sealed class FeatureFlags2
{
	private bool traceEnabled;
	private bool metricsEnabled;

	public System.Collections.Generic.List<string> Tags = new System.Collections.Generic.List<string>();
	public System.Collections.Generic.List<int> Codes = new System.Collections.Generic.List<int>();

	public FeatureFlags2(bool trace, bool metrics)
	{
		SetTraceEnabled(trace);
		SetMetricsEnabled(metrics);
	}

	internal bool IsTraceEnabled()
	{
		return traceEnabled;
	}

	internal void SetTraceEnabled(bool value)
	{
		traceEnabled = value;
	}

	internal bool IsMetricsEnabled()
	{
		return metricsEnabled;
	}

	internal void SetMetricsEnabled(bool value)
	{
		metricsEnabled = value;
	}
}
