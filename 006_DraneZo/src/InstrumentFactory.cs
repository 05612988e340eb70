/*
 * Creates MeterInstrumentFactory objects: the parameterless Create reuses the Meter given to the
 * constructor, while Create(name) builds a new Meter on every call.
 */
using System.Diagnostics.Metrics;

internal sealed class InstrumentFactory : PogFactory
{
	private readonly Meter _meter;
	public InstrumentFactory(Meter meter)
	{
		_meter = meter;
	}

	public override LazyHelperBase Create() => new MeterInstrumentFactory(_meter);

	public override LazyHelperBase Create(string name)
	{
		return new MeterInstrumentFactory(new Meter(name));
	}
}
