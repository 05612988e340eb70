/// <summary>
/// Adds and removes IPropertySetter subscribers through paired Subscribe and Unsubscribe calls.
/// </summary>
internal interface IObserverRegistry
{
	void Subscribe(IPropertySetter p0);

	void Unsubscribe(IPropertySetter p0);
}
