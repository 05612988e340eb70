/// <summary>
/// Typed receiver that accepts items either as T or as untyped objects.
/// </summary>
internal interface IEventSink<T>
{
	void Receive(T item);

	void ReceiveUntyped(object item);
}
