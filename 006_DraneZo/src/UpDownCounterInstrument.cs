/*
 * Adapts a System.Diagnostics.Metrics UpDownCounter to ValueWriter3. The name and the ready state
 * come from the counter's Name and Enabled. Title and caption both return its Description. Each
 * Write overload passes the value and any tags to the matching Add.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Metrics;

internal sealed class UpDownCounterInstrument<T0> : ValueWriter3<T0> where T0 : struct
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]private UpDownCounter<T0> counter;
	public UpDownCounterInstrument(UpDownCounter<T0> counter)
	{
		this.counter = counter;
	}
	public override string GetName()
	{
		return counter.Name;
	}
	public override string GetTitle()
	{
		return counter.Description;
	}
	public override string GetCaption()
	{
		return counter.Description;
	}
	public override bool IsReady()
	{
		return counter.Enabled;
	}
	public override void Write(T0 value)
	{
		counter.Add(value);
	}
	public override void Write(T0 value, KeyValuePair<string, object> tag)
	{
		counter.Add(value, tag);
	}
	public override void Write(T0 value, params KeyValuePair<string, object>[] tags)
	{
		counter.Add(value, tags);
	}
}
