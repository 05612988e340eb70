/*
 * Creates MeterRecorder instances, either over the shared Meter passed in or over a new Meter with
 * the given name.
 */
using System.Diagnostics.Metrics;

sealed class MetricsProvider : MetricsFactoryBase {
	readonly Meter meter;
	public MetricsProvider(Meter meter) {
		this.meter = meter;
	}
	public override MetricsRecorder CreateMetrics() {
		return new MeterRecorder(meter);
	}
	public override MetricsRecorder CreateMetrics(string name) {
		// Every call constructs a separate Meter, even when the name repeats.
		return new MeterRecorder(new Meter(name));
	}
}
