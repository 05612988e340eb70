/// <summary>
/// Subscribe and Unsubscribe both take an IValueSetter2.
/// </summary>
internal interface Subscriptions
{
	void Subscribe(IValueSetter2 p0);

	void Unsubscribe(IValueSetter2 p0);
}
