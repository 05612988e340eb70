/// <summary>
/// Covariant producer: because T is out, an IProducer of a derived reference type can be used where
/// an IProducer of its base is expected.
/// </summary>
internal interface IProducer<out T> {
	T Produce();
}
