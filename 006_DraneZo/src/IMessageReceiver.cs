/// <summary>
/// Receives messages either strongly typed as T0 or as plain objects.
/// </summary>
internal interface IMessageReceiver<T0>
{
	void Handle(T0 p0);

	void Receive(object p0);
}
