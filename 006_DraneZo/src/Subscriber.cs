/// <summary>
/// Subscribe returns an IDisposable for the given IOperationSink.
/// </summary>
internal interface Subscriber<T0>
{
	System.IDisposable Subscribe(IOperationSink<T0> p0);
}
