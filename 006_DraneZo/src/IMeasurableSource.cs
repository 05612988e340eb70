/// <summary>
/// Exposes an IDistanceMeasure&lt;T&gt; and measures an atf&lt;T&gt; item as a double.
/// </summary>
internal interface IMeasurableSource<T>
{
	IDistanceMeasure<T> GetSource();

	double Measure(atf<T> item);
}
