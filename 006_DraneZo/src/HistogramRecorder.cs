/*
 * Adapts a System.Diagnostics.Metrics Histogram<T> to ValueAttributeBase<T> by forwarding each
 * member to the wrapped histogram: its name, its description (returned by both GetTitle and
 * __nceacaa2f368100ebaeff8301), and each SetValue or SetValues overload to the matching Record
 * call.
 */
using System.Collections.Generic;
using System.Diagnostics.Metrics;

internal sealed class HistogramRecorder<T> : ValueAttributeBase<T> where T : struct
{
	[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
	private Histogram<T> histogram;

	/// <summary>
	/// The histogram is stored without a null check, and every member dereferences it.
	/// </summary>
	public HistogramRecorder(Histogram<T> histogram)
	{
		this.histogram = histogram;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string GetName()
	{
		return histogram.Name;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string GetTitle()
	{
		return histogram.Description;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string __nceacaa2f368100ebaeff8301()
	{
		return histogram.Description;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override bool IsReady()
	{
		// Enabled is true only while at least one listener is subscribed to the instrument, so
		// callers can skip building tags when nothing listens.
		return histogram.Enabled;
	}

	public override void SetValue(T measurement)
	{
		histogram.Record(measurement);
	}

	public override void SetValue(T measurement, KeyValuePair<string, object> tag)
	{
		histogram.Record(measurement, tag);
	}

	public override void SetValues(T measurement, params KeyValuePair<string, object>[] tags)
	{
		histogram.Record(measurement, tags);
	}
}
