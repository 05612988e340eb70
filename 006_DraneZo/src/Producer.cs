/// <summary>
/// Produce returns an IOptional&lt;T0&gt; rather than a bare T0.
/// </summary>
internal interface Producer<T0>
{
	IOptional<T0> Produce();
}
