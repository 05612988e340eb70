/// <summary>
/// Covariant producer: out T lets an IProducer&lt;Derived&gt; be used wherever an
/// IProducer&lt;Base&gt; is expected.
/// </summary>
internal interface IProducer<out T> {
    T Produce();
}
