/*
 * Adapts a System.Diagnostics.Metrics Meter to InstrumentFactoryBase. Each Create method makes the
 * matching instrument on the meter and returns it in a wrapper type, and Name reports the meter's
 * name.
 */
using System.Diagnostics;
using System.Diagnostics.Metrics;

internal sealed class MeterInstrumentFactory : InstrumentFactoryBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Meter meter;

	public MeterInstrumentFactory(Meter meter)
	{
		this.meter = meter;
	}

	public override string Name
	{
		get
		{
			return meter.Name;
		}
	}

	public override AttributeWriterBase<T> CreateCounter<T>(string name, string unit = null, string description = null)
	{
		return new CounterWrapper<T>(meter.CreateCounter<T>(name, unit, description));
	}

	public override ValueBucket<T> CreateHistogram<T>(string name, string unit = null, string description = null)
	{
		return new HistogramWrapper<T>(meter.CreateHistogram<T>(name, unit, description));
	}

	public override PropertyWriter<T> CreateUpDownCounter<T>(string name, string unit = null, string description = null)
	{
		return new UpDownCounterWrapper<T>(meter.CreateUpDownCounter<T>(name, unit, description));
	}

	/// <summary>
	/// Disposes the meter and clears the field, so a repeated call skips it but still reaches the
	/// base Dispose. Name and the Create methods read the field, so they belong before disposal.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (meter != null)
		{
			meter.Dispose();
			meter = null;
		}
		base.Dispose(disposing);
	}
}
